// Stand-in for the Fabric audio plug-in: only its namespace Fabric.Runtime, which a script imports and takes nothing from.
// A namespace with no type does not exist outside this assembly, so it holds one internal marker class.
namespace Fabric.Runtime
{
	internal static class NamespaceMarker
	{
	}
}
