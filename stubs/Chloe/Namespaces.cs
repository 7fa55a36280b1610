// Stand-in for the Chloe ORM: namespaces the shop's code imports but takes nothing from.
namespace Chloe.Extension { internal static class Placeholder { } }
namespace Chloe.Core { internal static class Placeholder { } }
namespace Chloe.Query { internal static class Placeholder { } }
namespace Chloe.DbExpressions { internal static class Placeholder { } }
namespace Chloe.SqlServer { internal static class Placeholder { } }
namespace Chloe.Data { internal static class Placeholder { } }
namespace Chloe.Entity { internal static class Placeholder { } }
namespace Chloe.Exceptions { internal static class Placeholder { } }
namespace Chloe.Extensions { internal static class Placeholder { } }
namespace Chloe.InternalExtensions { internal static class Placeholder { } }
