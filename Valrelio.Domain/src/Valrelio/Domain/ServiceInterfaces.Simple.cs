// Marker interfaces of the services (no members are called through them).
namespace Valrelio.Domain
{
    /// <summary>
    /// Each interface here extends IAppService and declares nothing further, so implementing one
    /// adds no obligations beyond IAppService.
    /// </summary>
    public interface IAddressService : IAppService { }
    public interface IArticleService : IAppService { }
    public interface IArticleCommentsService : IAppService { }
    public interface ICommentService : IAppService { }
    public interface IConfigService : IAppService { }
    public interface ICouponService : IAppService { }
    public interface IDictService : IAppService { }
    public interface IEventService : IAppService { }
    public interface IMessageSubscriptionService : IAppService { }
    public interface IShopCartService : IAppService { }
    public interface IReleaseLogService : IAppService { }
    public interface ITaskService : IAppService { }
    public interface ITaskJobService : IAppService { }
    public interface IFollowRecordService : IAppService { }
    public interface IFinancialService : IAppService { }
}

namespace Valrelio.Domain.IService
{
    /// <summary>
    /// The eight interfaces from here on belong to Valrelio.Domain.IService rather than
    /// Valrelio.Domain, so callers need that namespace in scope to name them.
    /// </summary>
    public interface IDailyService : IAppService { }
    public interface IExpressService : IAppService { }
    public interface IHealthCheckService : IAppService { }
    public interface IStatisticService : IAppService { }
    public interface IRfqStatisticService : IAppService { }
    public interface IReportService : IAppService { }
    public interface ISalesService : IAppService { }
    public interface ISupplierService : IAppService { }
}

