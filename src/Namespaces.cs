// The namespaces that the scripts import; nothing in them is used.
namespace Tools
{
}

namespace upgradeinfo
{
}

namespace Code.Monodevelop
{
}

namespace Code.Manager
{
}

namespace Events
{
}
