/*
 * Namespaces and static classes that the entity and domain files import (`using` or
 * `using static`) but take nothing from. Each holds one internal placeholder so that the
 * namespace also exists for the assemblies that reference this one.
 */
namespace Valrelio.Entity
{
    public static class ConstData { }

    public static class AmazonMWSPara { }

    public static class DomainEntityExt { }
}

namespace Valrelio.Util
{
    public static class ConstHelper { }
}

namespace Valrelio.Model.PagerModel { internal static class Placeholder { } }
namespace Valrelio.Model.ReportModel.InquiryModel { internal static class Placeholder { } }
namespace Valrelio.Mapper.Json { internal static class Placeholder { } }
namespace Valrelio.Entity.Validation { internal static class Placeholder { } }
namespace Valrelio.Entity.Attribute { internal static class Placeholder { } }
namespace Valrelio.Entity.Attributes { internal static class Placeholder { } }
namespace Valrelio.Entity.BTModel { internal static class Placeholder { } }
namespace Valrelio.Entity.Customer.SelectInput { internal static class Placeholder { } }
namespace Valrelio.Entity.DataModel { internal static class Placeholder { } }
namespace Valrelio.Entity.Distributor.Select { internal static class Placeholder { } }
namespace Valrelio.Entity.Dto_s.OmsDtos { internal static class Placeholder { } }
namespace Valrelio.Entity.Enum { internal static class Placeholder { } }
namespace Valrelio.Entity.GeneralModel { internal static class Placeholder { } }
namespace Valrelio.Entity.Helpers { internal static class Placeholder { } }
namespace Valrelio.Entity.Orders { internal static class Placeholder { } }
namespace Valrelio.Entity.Orders.SelectInput { internal static class Placeholder { } }
namespace Valrelio.Entity.Purchase.SelectInput { internal static class Placeholder { } }
namespace Valrelio.Entity.Service { internal static class Placeholder { } }
namespace Valrelio.Entity.ViewModel.MyOrder { internal static class Placeholder { } }
