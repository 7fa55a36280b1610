/*
 * Input, query and view models that the services and controllers take or return and that had no
 * class here. Members are the ones their callers use.
 */
using Chloe.Annotations;
using TALVARIO.DB;

namespace Valrelio.Entity
{
    /// <summary>
    /// Adds a typed Data payload to Result; the constructor only passes the status on, so Data
    /// stays default(T), null for reference types, until a caller assigns it.
    /// </summary>
    public class Result<T> : Result
    {
        public Result(ResultStatus status) : base(status)
        {
        }

        public T Data { get; set; }
    }

    /// <summary>
    /// 价格公共字段（CustomPrice 等的基类，ProductID 为主键）
    /// </summary>
    public class AbstractPrice
    {
        /// <summary>
        /// Chloe's Column attribute marks ProductID as the primary key, and every type deriving
        /// from AbstractPrice inherits that mark; being int?, it is null on a fresh instance.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int? ProductID { get; set; }
        /// <summary>
        /// 商城库存
        /// </summary>
        public int? MallQty { get; set; }
        /// <summary>
        /// MOQ and SPQ are nullable quantities, while their Enabled switches below are plain bools
        /// and read false whenever nothing sets them.
        /// </summary>
        public int? MOQ { get; set; }
        public int? SPQ { get; set; }
        public bool EnabledMOQ { get; set; }
        public bool EnabledSPQ { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// Eight quantity breaks, Qty1 to Qty8, sit beside Price1 to Price8 with matching suffixes;
        /// nothing in this class pairs them, orders them or requires all eight.
        /// </summary>
        public int? Qty1 { get; set; }
        public int? Qty2 { get; set; }
        public int? Qty3 { get; set; }
        public int? Qty4 { get; set; }
        public int? Qty5 { get; set; }
        public int? Qty6 { get; set; }
        public int? Qty7 { get; set; }
        public int? Qty8 { get; set; }
        /// <summary>
        /// Prices are decimal?, so an unused tier can stay null rather than 0, which would read as
        /// a real price of zero.
        /// </summary>
        public decimal? Price1 { get; set; }
        public decimal? Price2 { get; set; }
        public decimal? Price3 { get; set; }
        public decimal? Price4 { get; set; }
        public decimal? Price5 { get; set; }
        public decimal? Price6 { get; set; }
        public decimal? Price7 { get; set; }
        public decimal? Price8 { get; set; }
    }

    /// <summary>
    /// Inherits ProductID as key and the whole quantity and price grid, adding part number,
    /// manufacturer, lead time and creation time.
    /// </summary>
    public class ProductPrice : AbstractPrice
    {
        public string PartNo { get; set; }
        public string MFG { get; set; }
        /// <summary>
        /// IsEnabled is bool?, so null is a third state apart from true and false.
        /// </summary>
        public bool? IsEnabled { get; set; }
        /// <summary>
        /// LeadTime is a string, so any unit or range text passes through unparsed.
        /// </summary>
        public string LeadTime { get; set; }
        public DateTime? CreateTime { get; set; }
    }

    public class AIPartNoResultList
    {
    }

    public class AddEventDto
    {
        /// <summary>
        /// PlanDate further down is a string, so no date is parsed or checked when this input
        /// binds.
        /// </summary>
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Company { get; set; }
        public string Industry { get; set; }
        public string JobFunction { get; set; }
        public string JobTitle { get; set; }
        /// <summary>
        /// Level and Source are int?, so a request that omits them leaves null rather than 0.
        /// </summary>
        public int? Level { get; set; }
        public string PhoneNo { get; set; }
        public string PlanDate { get; set; }
        public int? Source { get; set; }
    }

    public class AddOrUpdateCategoryDefineDto
    {
        /// <summary>
        /// CategoryID is a plain int, so a request without it binds as 0.
        /// </summary>
        public int CategoryID { get; set; }
        public string Define { get; set; }
    }

    public class AddOrUpdateCategoryFAQDto
    {
        /// <summary>
        /// ID is nullable while CategoryID is not: a missing ID stays null, a missing CategoryID
        /// becomes 0.
        /// </summary>
        public int? ID { get; set; }
        public int CategoryID { get; set; }
        public string Question { get; set; }
        public string Answer { get; set; }
        /// <summary>
        /// SortNo is int?, so an entry can arrive with no sort position at all.
        /// </summary>
        public int? SortNo { get; set; }
    }

    public class AddOrUpdateCategoryRelatedDto
    {
        /// <summary>
        /// Same shape as the FAQ input: a nullable ID and a plain-int CategoryID, plus the related
        /// text and an image address.
        /// </summary>
        public int? ID { get; set; }
        public int CategoryID { get; set; }
        public string Related { get; set; }
        public string ImgUrl { get; set; }
    }

    public class AddOrUpdatePermissionInputBase
    {
    }

    public class AddOrUpdatePopularProductDto
    {
        /// <summary>
        /// ProductID is nullable beside the PartNo and MFG strings, so an entry may carry a part
        /// identity without a product id.
        /// </summary>
        public int? ID { get; set; }
        public int CategoryID { get; set; }
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public string Description { get; set; }
        public string DistributorUrl { get; set; }
    }

    public class AttributeTableDto
    {
        /// <summary>
        /// PID is a plain int here but int? in ComparisonPro and ProductModel, so an absent value
        /// reads 0 in this view.
        /// </summary>
        public int PID { get; set; }
        public string MFGPartNo { get; set; }
        public string MFG { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public string PicUrl { get; set; }
        /// <summary>
        /// ProductAttributes has no initializer and is null until filled.
        /// </summary>
        public List<AttributeList> ProductAttributes { get; set; }
    }

    public class AuditDto
    {
        /// <summary>
        /// State is a non-nullable AuditStateEnum, so an unset state is 0, 待处理; Id is Guid?, so it
        /// can be null.
        /// </summary>
        public Guid? Id { get; set; }
        public AuditStateEnum State { get; set; }
        public string Remark { get; set; }
    }

    public class AuditModel
    {
        /// <summary>
        /// RoleId is a plain Guid and so Guid.Empty when unset, whereas creator and executor ids
        /// are nullable.
        /// </summary>
        public Guid RoleId { get; set; }
        public string RoleName { get; set; }
        public Guid? CreatorId { get; set; }
        public string CreatorName { get; set; }
        public Guid? ExecutorId { get; set; }
        public string ExecutorName { get; set; }
        /// <summary>
        /// Type is a raw int carried with its TypeName, not an AuditTypeEnum, so any integer fits.
        /// </summary>
        public int Type { get; set; }
        public string TypeName { get; set; }
    }

    public class CategoryArticleDto
    {
        public int CategoryID { get; set; }
    }

    public class ChatMsgReadDto
    {
        public List<int> Ids { get; set; }
        public MsgLogStateEnum StateEnum { get; set; }
    }

    public class CompanyInputDto
    {
        public string CompanyName { get; set; }
        public string Email { get; set; }
        public string Country { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string Address { get; set; }
        public string Contact { get; set; }
        public string Telephone { get; set; }
        /// <summary>
        /// SalerID is Guid? while the address and contact parts are plain strings, all null when
        /// omitted.
        /// </summary>
        public Guid? SalerID { get; set; }
    }

    /// <summary>
    /// 下单参数
    /// </summary>
    public class CheckOutInputDto
    {
        /// <summary>
        /// TempCartID and TempOrderID are nullable Guids and DtlIDs is an uninitialised list, so
        /// each may be null when a request omits it.
        /// </summary>
        public Guid? TempCartID { get; set; }
        public Guid? TempOrderID { get; set; }
        public List<Guid> DtlIDs { get; set; }
        /// <summary>
        /// Company nests a CompanyInputDto and OrderLineList holds SalesOrderLine items; neither is
        /// created here, so both start null.
        /// </summary>
        public CompanyInputDto Company { get; set; }
        public List<SalesOrderLine> OrderLineList { get; set; }
        public Guid? ShipAddressID { get; set; }
        public Guid? BillingAddressID { get; set; }
        public string ShipmentMethod { get; set; }
        public string PaymentMethod { get; set; }
        /// <summary>
        /// UseAccount is bool?, giving three states: true, false and not given.
        /// </summary>
        public bool? UseAccount { get; set; }
        public string ExpressAccount { get; set; }
        public string CouponCode { get; set; }
        public string CRemark { get; set; }
        /// <summary>
        /// 流量来源
        /// </summary>
        public string Location { get; set; }
        /// <summary>
        /// Referrer is a separate string from Location; both are null when not sent.
        /// </summary>
        public string Referrer { get; set; }
    }

    public class CompanyUserDto
    {
        /// <summary>
        /// Id is int? and MallId a string, two distinct identifiers; IsConflict is a plain bool and
        /// false by default.
        /// </summary>
        public int? Id { get; set; }
        public string MallId { get; set; }
        public bool IsConflict { get; set; }
    }

    public class ComparisonPro
    {
        /// <summary>
        /// PID is nullable but CategoryID and ParentID are plain ints, so a missing category or
        /// parent reads 0.
        /// </summary>
        public int? PID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public int CategoryID { get; set; }
        public string Category { get; set; }
        public int ParentID { get; set; }
        public string ParentCategory { get; set; }
        /// <summary>
        /// PicList and AttributeDetails are uninitialised lists and null until filled.
        /// </summary>
        public List<string> PicList { get; set; }
        public List<AttributeList> AttributeDetails { get; set; }
    }

    public class ConfirmDeliveryInputDto
    {
        public Guid? OrderId { get; set; }
        public string Content { get; set; }
        public string CCEmail { get; set; }
    }

    public class CustomCategoryInputDto
    {
        public int? CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string CustomName { get; set; }
    }

    public class CustomCategoryListInputDto
    {
        /// <summary>
        /// CategoryIDs is a list of int?, so single entries can be null; the two flags are bool?
        /// and null when not sent.
        /// </summary>
        public List<int?> CategoryIDs { get; set; }
        public List<CustomCategoryInputDto> CategoryList { get; set; }
        public bool? InNavigation { get; set; }
        public bool? InPopular { get; set; }
    }

    public class CustomManufacturerInputDto
    {
        public int? MfgID { get; set; }
    }

    public class FeedbackInputDto
    {
        public string Email { get; set; }
        public string Subject { get; set; }
        public string Content { get; set; }
    }

    public class GetAuditPageListDto : PageParam
    {
        /// <summary>
        /// AuditorId is Guid? but ExecutorId is a plain Guid, so an omitted executor arrives as
        /// Guid.Empty; StateList and TypeList hold raw ints, not enum values.
        /// </summary>
        public Guid? AuditorId { get; set; }
        public Guid ExecutorId { get; set; }
        public List<int> StateList { get; set; }
        public List<int> TypeList { get; set; }
    }

    public class Info_Products
    {
    }

    public class LoginInputDto
    {
        /// <summary>
        /// RememberMe is a plain bool, so it is false unless the request sets it.
        /// </summary>
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool RememberMe { get; set; }
    }

    public class MemberUser
    {
        public string UserName { get; set; }
        public string NickName { get; set; }
    }

    public class ModuleMapInputDto
    {
        public int MapID { get; set; }
        public string Language { get; set; }
    }

    /// <summary>
    /// 消息（聊天/邮件）内容
    /// </summary>
    public class MsgLogDto
    {
        public string Title { get; set; }
        public string Content { get; set; }
        /// <summary>
        /// MsgType is a plain int and 0 when unset; UserID below is a string, unlike the Guid ids
        /// in the other inputs.
        /// </summary>
        public int MsgType { get; set; }
        public string OrderNo { get; set; }
        public string SendFrom { get; set; }
        public string SendTo { get; set; }
        public string UserID { get; set; }
        public string UserName { get; set; }
        public List<OrderItemModel> OrderItems { get; set; }
    }

    public class MsgTemplateInputDto
    {
        public string TemplateCode { get; set; }
        public string TemplateTitle { get; set; }
        public string TemplateContent { get; set; }
        /// <summary>
        /// TemplateType is int?, so a template input may carry no type.
        /// </summary>
        public int? TemplateType { get; set; }
        public string TemplateUrl { get; set; }
        public string OwnSite { get; set; }
    }

    public class ProductModel
    {
        /// <summary>
        /// PID and MFGID are nullable, CategoryID and ParentID are not, so missing category data
        /// reads 0 while missing ids read null.
        /// </summary>
        public int? PID { get; set; }
        public string PartNo { get; set; }
        public int? MFGID { get; set; }
        public string MFG { get; set; }
        public int CategoryID { get; set; }
        public string Category { get; set; }
        public int ParentID { get; set; }
        public string ParentCategory { get; set; }
        public string Package { get; set; }
        public string Description { get; set; }
        public List<string> PicList { get; set; }
        public List<AttributeList> AttributeDetails { get; set; }
        /// <summary>
        /// The four list members have no initializers and stay null until set.
        /// </summary>
        public List<ResFileModel> ResFilesGroup { get; set; }
        public List<ProductFaqsModel> FAQs { get; set; }
    }

    public class QueryEventDto : PageParam
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Company { get; set; }
        public string PhoneNo { get; set; }
        public int? Source { get; set; }
        /// <summary>
        /// StartTime and EndTime are DateTime?, so either may be null.
        /// </summary>
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
    }

    public class QueryPopularProductDto
    {
        public int CategoryID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public string DistributorUrl { get; set; }
        /// <summary>
        /// Unlike the other query inputs, this class does not derive from PageParam and carries its
        /// own PageIndex and PageSize, both 0 when unset.
        /// </summary>
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }

    public class QueryQuestionnaireDto : PageParam
    {
        public string FullName { get; set; }
        public string Email { get; set; }
        public string Company { get; set; }
        public string JobTitle { get; set; }
        public string PhoneNo { get; set; }
        public string Nationality { get; set; }
        public string Website { get; set; }
        /// <summary>
        /// Language and Source are int? here, while Language in ModuleMapInputDto is a string.
        /// </summary>
        public int? Language { get; set; }
        public int? Source { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
    }

    public class QuickAfterSalesParam
    {
        public Guid? OrderId { get; set; }
        /// <summary>
        /// Type is AfterSalesTypeEnum?, so an omitted type stays null; that enum starts at 1, so 0
        /// would name no member.
        /// </summary>
        public AfterSalesTypeEnum? Type { get; set; }
        public List<AfterSalesBomModel> Boms { get; set; }
        /// <summary>
        /// Amount, the three fees and DeductionAmount are decimal?, so each can be null apart from
        /// zero.
        /// </summary>
        public decimal? Amount { get; set; }
        public decimal? Freight { get; set; }
        public decimal? HandlingFee { get; set; }
        public decimal? TestingFee { get; set; }
        public decimal? DeductionAmount { get; set; }
        public int? RefundReasonId { get; set; }
        public string Responsibility { get; set; }
        public string Remark { get; set; }
    }

    public class ReplaceProducts
    {
        public int? PID { get; set; }
    }

    public static class RoleNameConst
    {
        /// <summary>
        /// A const, so its text is copied into each assembly that compiles against it, and changing
        /// it needs those callers rebuilt.
        /// </summary>
        public const string ProcureManager = "采购经理";
    }

    public class RouteDto
    {
        /// <summary>
        /// Holds both ParentCode and ParentID for the parent link; Level, KeepAlive and IsSubheader
        /// are nullable, while EnableApiCache is a plain bool defaulting to false.
        /// </summary>
        public Guid? RouteID { get; set; }
        public string RouteCode { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }
        public string ParentCode { get; set; }
        public Guid? ParentID { get; set; }
        public int? Level { get; set; }
        public string Url { get; set; }
        public string Ref { get; set; }
        public string ExpendIcon { get; set; }
        public bool? KeepAlive { get; set; }
        public bool? IsSubheader { get; set; }
        public bool EnableApiCache { get; set; }
    }

    public class SalesDetailReportModel
    {
        /// <summary>
        /// Date and the money fields are non-nullable, so they read DateTime.MinValue or 0 when
        /// unset; only Qty is nullable.
        /// </summary>
        public DateTime Date { get; set; }
        public string OrderNo { get; set; }
        public string CustomerName { get; set; }
        public string Country { get; set; }
        public string SalesName { get; set; }
        public string PartNo { get; set; }
        public int? Qty { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal Amount { get; set; }
        public string Currency { get; set; }
        public decimal ExchangeRate { get; set; }
        public decimal Freight { get; set; }
        public decimal HandlingCharge { get; set; }
        public decimal Allowance { get; set; }
        public string PaymentMethod { get; set; }
        public string ShipmentMethod { get; set; }
        public string ExpressAccount { get; set; }
        public string SalesRemarks { get; set; }
        /// <summary>
        /// FollowRecords is a list of RecordModel, each a creation time and a remark, and is null
        /// until filled.
        /// </summary>
        public List<RecordModel> FollowRecords { get; set; }
    }

    /// <summary>
    /// 跟进记录
    /// </summary>
    public class RecordModel
    {
        public DateTime CreateTime { get; set; }
        public string Remark { get; set; }
    }

    public class SaveCategoryOverViewViewModel
    {
        public int? CategoryId { get; set; }
        public string OverView { get; set; }
    }

    public class SaveCategoryVideoUrlViewModel
    {
        public int? CategoryId { get; set; }
        public string VideoUrl { get; set; }
    }

    public class SearchListDto
    {
        /// <summary>
        /// All ids here are nullable, unlike the plain-int CategoryID of ProductModel and
        /// ComparisonPro.
        /// </summary>
        public int? PID { get; set; }
        public string MFGPartNo { get; set; }
        public int? MFGID { get; set; }
        public string MFG { get; set; }
        public int? CategoryID { get; set; }
    }

    /// <summary>
    /// 目录接口搜索参数
    /// </summary>
    public class SearchParameters
    {
        public string KeyWord { get; set; }
        public int? CategoryID { get; set; }
        public int? ParentID { get; set; }
        /// <summary>
        /// MFGID is a List&lt;int&gt;, so it can hold several ids despite its singular name.
        /// </summary>
        public List<int> MFGID { get; set; }
        public List<AttributeRequestModel> Attributes { get; set; }
        /// <summary>
        /// IsStockNum is bool? and can be null, while IsCategoryUndefined is a plain bool and false
        /// by default.
        /// </summary>
        public bool? IsStockNum { get; set; }
        public bool IsCategoryUndefined { get; set; }
        /// <summary>
        /// Page and Limit are plain ints and read 0 when the request leaves them out.
        /// </summary>
        public int Page { get; set; }
        public int Limit { get; set; }
    }

    public class Select2Item
    {
    }

    public class StatisticSettingDto
    {
        /// <summary>
        /// Id is a plain Guid; the rates and ratios are decimals and RfqOnlineOrderRefValue an int,
        /// all 0 when unset.
        /// </summary>
        public Guid Id { get; set; }
        public int RfqOnlineOrderRefValue { get; set; }
        public decimal RfqOutOfStockRate { get; set; }
        public decimal LowerLimitRatio { get; set; }
        public decimal UpperLimitRatio { get; set; }
    }

    public class Sys_Role
    {
        /// <summary>
        /// Id is a string here, while other role ids, such as AuditModel.RoleId, are Guids.
        /// </summary>
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public class TaskJobLogDto
    {
        public string Application { get; set; }
        public string ClientIP { get; set; }
        public string RequestUrl { get; set; }
        public string RequestBody { get; set; }
        public string UserAgent { get; set; }
    }

    public class TaskJobLogListItemDto
    {
        public int Id { get; set; }
        public string Application { get; set; }
        public string ClientIP { get; set; }
        public string UserAgent { get; set; }
        public string RequestUrl { get; set; }
    }

    public class TaskJobLogQueryParam : PageParam
    {
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string LogLevel { get; set; }
        public string Message { get; set; }
    }

    public class TaskJobQueryParam : PageParam
    {
        public string TaskJobName { get; set; }
        public int? Status { get; set; }
    }

    public class UpdateDailyNoStockProductStateDto
    {
        public List<int> Ids { get; set; }
        /// <summary>
        /// State names its enum by full namespace path, ScheduledTaskSystem.Model.Enum, as this
        /// file has no using for it.
        /// </summary>
        public ScheduledTaskSystem.Model.Enum.DailyNoStockProductState State { get; set; }
    }

    public class UpdateSupplierDto
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public string Country { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// State is an int?, not an enum, so any integer or null can be passed.
        /// </summary>
        public int? State { get; set; }
    }

    public class UploadMultiAdvertViewModel
    {
    }

    public class UserModel
    {
    }

    /// <summary>
    /// 浏览记录（ES 文档）
    /// </summary>
    public class ViewedRecord
    {
        /// <summary>
        /// PID_UID is a string key beside separate ProductID and UID fields; UID is a plain Guid
        /// and CreateTime a plain DateTime.
        /// </summary>
        public string PID_UID { get; set; }
        public int? ProductID { get; set; }
        public Guid UID { get; set; }
        public string IP { get; set; }
        public DateTime CreateTime { get; set; }
    }
}

namespace Valrelio.Entity.Dtos.InputDtos
{
    /// <summary>
    /// 添加广告元素（按名称映射到 AdvertMap）
    /// </summary>
    public class AddAdvertMapViewModel
    {
        /// <summary>
        /// Every member is nullable or a string, so any subset can be sent; AdvertID and SerialNo
        /// are Guid? and int?, and NoFollow and IsEnabled are bool?.
        /// </summary>
        public Guid? AdvertID { get; set; }
        public int? SerialNo { get; set; }
        public string Language { get; set; }
        public string PicUrl { get; set; }
        public string LinkUrl { get; set; }
        public string Title { get; set; }
        public string SubTitle { get; set; }
        public string Description { get; set; }
        public bool? NoFollow { get; set; }
        public bool? IsEnabled { get; set; }
    }
}
