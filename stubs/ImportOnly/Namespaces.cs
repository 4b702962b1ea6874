// Plain stand-in of namespaces the game only imports (JSON helpers and other plug-ins): they keep what they are given and
// answer not available where asked. Each holds one internal type so that other assemblies see the namespace.
namespace JsonFx.Json { internal static class NamespaceMarker { } }
namespace MiniJSON { internal static class NamespaceMarker { } }
namespace SimpleJson { internal static class NamespaceMarker { } }
namespace Prime31 { internal static class NamespaceMarker { } }
namespace FBWrapper { internal static class NamespaceMarker { } }
namespace Networks { internal static class NamespaceMarker { } }
namespace Fabric { internal static class NamespaceMarker { } }
namespace Flash2Unity { internal static class NamespaceMarker { } }
namespace ExtensionMethods { internal static class NamespaceMarker { } }
