// Marker interfaces of the catalogue services (no members are called through them).
namespace Valrelio.Domain
{
    /// <summary>
    /// Each interface below extends IAppService and adds no members, so an implementing class takes
    /// on only what IAppService declares, and the interface serves to name the service type.
    /// </summary>
    public interface ICacheService : IAppService { }
    public interface ICategoryService : IAppService { }
    public interface ICustomCategoryService : IAppService { }
    public interface ICustomManufacturerService : IAppService { }
    public interface ICustomPriceService : IAppService { }
    public interface ICustomProductService : IAppService { }
    public interface IGoogleIndexApiService : IAppService { }
    public interface IHomeService : IAppService { }
    public interface ILangNodeService : IAppService { }
    public interface IManufacturerService : IAppService { }
    public interface IModuleService : IAppService { }
    public interface INewArrivalService : IAppService { }
    public interface IPopularSearchesService : IAppService { }
    public interface IPriceFormulaService : IAppService { }
    public interface IProductDescriptionService : IAppService { }
    public interface IProductIndexService : IAppService { }
    public interface IProductService : IAppService { }
    public interface IPromotionService : IAppService { }
    public interface IRedirectUrlService : IAppService { }
    public interface ISEOkeywordService : IAppService { }
    public interface ISiteMapService : IAppService { }
    public interface IStockFilterService : IAppService { }
    public interface ITDKService : IAppService { }
    public interface ITManufacturerService : IAppService { }
}

namespace Valrelio.Domain.IService
{
    /// <summary>
    /// IBingSubmissionService sits in the nested Valrelio.Domain.IService namespace, so code that
    /// uses its short name needs that namespace in scope, unlike the interfaces above.
    /// </summary>
    public interface IBingSubmissionService : IAppService { }
}
