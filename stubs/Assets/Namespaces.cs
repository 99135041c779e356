// Stand-in declaring the namespaces that scripts import but take no type from: the asset packages
// CaldezaCreationStudio and TCSUIPro, and the engine's UnityEngine.Networking. A namespace needs a
// type to be imported, so each holds one empty marker.
namespace CaldezaCreationStudio { internal static class NamespaceMarker { } }
namespace TCSUIPro { internal static class NamespaceMarker { } }
namespace UnityEngine.Networking { internal static class NamespaceMarker { } }
