// Namespaces that the code imports but from which it needs no type; each holds one internal marker so that it exists in the assembly.
namespace TALVARIO.Mapper { internal static class UtilNamespaceMarker { } }
namespace TALVARIO.Redis { internal static class UtilNamespaceMarker { } }
namespace TALVARIO.Util.Enums { internal static class UtilNamespaceMarker { } }
namespace TALVARIO.Util.NetClient { internal static class UtilNamespaceMarker { } }
namespace TALVARIO.HTTP { internal static class UtilNamespaceMarker { } }
namespace TALVARIO.Contract { internal static class UtilNamespaceMarker { } }
namespace TALVARIO.EntityBase { internal static class UtilNamespaceMarker { } }
namespace TALVARIO.ExpressionExt { internal static class UtilNamespaceMarker { } }
namespace TALVARIO.DB.Utils { internal static class UtilNamespaceMarker { } }
namespace TALVARIO.DB.Enums { internal static class UtilNamespaceMarker { } }
namespace TALVARIO.DB.MarkAttribute { internal static class UtilNamespaceMarker { } }
namespace TALVARIO.AutoMapper.Attibutes { internal static class UtilNamespaceMarker { } }
