// Stand-in for the uniSWF runtime: the pumpkin.* namespaces the scripts import but take nothing from.
// A namespace with no type does not exist outside this assembly, so each holds one internal marker class.
namespace pumpkin.geom { internal static class NamespaceMarker { } }
namespace pumpkin.util { internal static class NamespaceMarker { } }
namespace pumpkin.utils { internal static class NamespaceMarker { } }
namespace pumpkin.system { internal static class NamespaceMarker { } }
namespace pumpkin.filters { internal static class NamespaceMarker { } }
namespace pumpkin.data { internal static class NamespaceMarker { } }
namespace pumpkin.media { internal static class NamespaceMarker { } }
namespace pumpkin.external { internal static class NamespaceMarker { } }
namespace pumpkin.ui { internal static class NamespaceMarker { } }
namespace pumpkin.ui.interfaces { internal static class NamespaceMarker { } }
namespace pumpkin.signals { internal static class NamespaceMarker { } }
