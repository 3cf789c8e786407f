// Stand-ins for namespaces the game's files import but take nothing from: MiniJSON,
// TorvoTor.ScriptSystem (outside code) and UnityEngine.UI (the engine). A namespace only exists for
// the compiler with a type in it, hence the empty markers.
namespace MiniJSON { internal static class NamespaceMarker { } }
namespace TorvoTor.ScriptSystem { internal static class NamespaceMarker { } }
namespace UnityEngine.UI { internal static class NamespaceMarker { } }
