/*
 * Base classes for business services. AppServiceBase exposes the database contexts and the
 * request's DataAccessor, both set by property injection, and derives the current user, language,
 * currency, settings and localized messages from them, along with shortcuts to the API clients and
 * a bad-request log. AppServiceBase<T> adds generic create, update and soft delete for entity T:
 * input objects are mapped onto the entity with MapTo, key and audit fields are set by reflection,
 * and the change is written through DbContext.
 */
using System.Dynamic;
using Chloe;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using Valrelio.Domain;
using Valrelio.Entity;

namespace TALVARIO.Util;

/// <summary>
/// 业务服务标记接口
/// </summary>
public interface IAppService
{
}

/// <summary>
/// 业务服务基类。服务按请求创建（Autofac 属性注入）：数据库上下文与 DataAccessor 来自当前请求的容器，
/// 当前用户、语言、币种由 HttpRequestMiddleware 从请求中取得
/// </summary>
public abstract class AppServiceBase : IDisposable
{

    protected AppServiceBase() { }

    protected AppServiceBase(IDbContext dbContext, IServiceProvider services)
    {
        DbContext = dbContext;
    }

    public IDbContext DbContext { get; set; }

    /// <summary>
    /// With the registrations in AddDatabase, DbContext and busContext resolve to the same
    /// BusContext instance within one request.
    /// </summary>
    public BusContext busContext { get; set; }

    public PubContext pubContext { get; set; }

    /// <summary>
    /// 当前请求的附带信息（语言、币种、购物车、用户）
    /// </summary>
    public DataAccessor _dataAccessor { get; set; }

    /// <summary>
    /// 计划任务、消息中心的表与业务表在同一个库
    /// </summary>
    protected IDbContext scheduledTaskContext => busContext;

    protected IDbContext mqCenterContext => busContext;

    /// <summary>
    /// 当前登录用户，未登录或令牌失效时为 null
    /// </summary>
    protected UserIdentity _CurrentUser => (HttpContextBase.Current?.User.Identity as CustomIdentity)?.UserIdentity;

    /// <summary>
    /// These read DataAccessor, so they reflect the headers the middleware applied and require
    /// property injection to have set _dataAccessor.
    /// </summary>
    protected Guid? _UserID => _dataAccessor.UserID;

    protected string _Language => _dataAccessor.Language;

    protected string _Currency => _dataAccessor.Currency;

    /// <summary>
    /// Parsed on every access; a missing or non-numeric RegSite setting gives null.
    /// </summary>
    protected int? _REGSITE => int.TryParse(Globals.Configuration["RegSite"], out var regSite) ? regSite : null;

    protected Setting _Setting => _dataAccessor.GetSetting();

    /// <summary>
    /// 当前语言的提示文本：_configData.WarningMsg.txt10、_configData.Validate.txt3、_configData.SuccessMsg.txt17
    /// </summary>
    protected dynamic _configData => _dataAccessor.configData ??= LoadMessages(_Language);

    protected HttpRequest Request => HttpContextBase.Current?.Request;

    protected string UserAgent => Request?.Headers.UserAgent.ToString() ?? "";

    /// <summary>
    /// 外部商品目录接口
    /// </summary>
    protected ApiClient EBClient => ApiClient.EB;

    /// <summary>
    /// 内部通知接口
    /// </summary>
    protected ApiClient LarkClient => ApiClient.Lark;

    /// <summary>
    /// 记录一次出错的请求
    /// </summary>
    public async Task AddBadRequest(HttpRouteEnum requestType, string url, string data, string country, string company, string contact, string email)
    {
        // Country, company and contact default to empty text when null, while a null email stays
        // null.
        await DbContext.InsertAsync(new BadRequestInfo
        {
            RequestType = requestType,
            RequestUrl = url,
            RequestParams = data,
            IP = IPHelper.GetTrueIP(),
            Country = country ?? "",
            Company = company ?? "",
            Contact = contact ?? "",
            Email = email,
            CreateTime = DateTime.Now
        });
    }

    /// <summary>
    /// 创建 Elasticsearch 索引（已存在则不动）
    /// </summary>
    public void CreateIndex<T>(string indexName) where T : class
    {
        new IndexHandler().CreateIndex<T>(indexName);
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// 当前语言的语言包（RedisService.CacheLanguage 以语言为键缓存的 LangNode/LangTag：节点 WarningMsg/Validate/SuccessMsg，标签 txtN）；
    /// 没有该语言时用第一种语言
    /// </summary>
    private static ExpandoObject LoadMessages(string language)
    {
        // For example, language English reads the Redis value under key English; a missing or
        // empty value falls back to the first language in Constant.LanguageList, and if that is
        // empty too, an empty object is returned.
        string json = string.IsNullOrEmpty(language) ? null : RedisHelper.Get<string>(language);
        if (string.IsNullOrEmpty(json))
        {
            json = RedisHelper.Get<string>(Constant.LanguageList.First().Language);
        }
        return JsonConvert.DeserializeObject<ExpandoObject>(string.IsNullOrEmpty(json) ? "{}" : json, new ExpandoObjectConverter());
    }

    private sealed class IndexHandler : CommonHandler
    {
    }
}

/// <summary>
/// 以实体 T 为主表的业务服务基类
/// </summary>
public abstract class AppServiceBase<T> : AppServiceBase
{
    protected AppServiceBase() { }

    protected AppServiceBase(IDbContext dbContext, IServiceProvider services) : base(dbContext, services) { }

    protected IQuery<T> Query => DbContext.Query<T>();

    /// <summary>
    /// 由输入对象新建一条记录；字符串主键 Id 为空时生成雪花Id，CreationTime 取当前时间
    /// </summary>
    protected T InsertFromDto(object dto)
    {
        // MapTo needs T to have a public parameterless constructor.
        T entity = dto.MapTo<T>();
        var id = typeof(T).GetProperty("Id");
        // Only string Ids are generated here; other key types keep the mapped value.
        if (id?.PropertyType == typeof(string) && string.IsNullOrEmpty((string)id.GetValue(entity)))
        {
            id.SetValue(entity, IdHelper.CreateStringSnowflakeId());
        }
        // CreationTime is set whenever T has such a property, overriding any value taken from the
        // input.
        typeof(T).GetProperty("CreationTime")?.SetValue(entity, DateTime.Now);
        return DbContext.Insert(entity);
    }

    /// <summary>
    /// 按输入对象的主键取出记录，用输入对象的值更新
    /// </summary>
    protected T UpdateFromDto(object dto)
    {
        // Unlike KeyOf, this takes the first property in declaration order that meets either
        // condition: a Chloe Column with IsPrimaryKey, or the name id in any letter case.
        var key = typeof(T).GetProperties().First(p => p.GetCustomAttributes(typeof(Chloe.Annotations.ColumnAttribute), true).Cast<Chloe.Annotations.ColumnAttribute>().Any(c => c.IsPrimaryKey)
            || string.Equals(p.Name, "id", StringComparison.OrdinalIgnoreCase));
        // The input type must have a property with the key's exact name, or the lookup returns
        // null and this line throws.
        object id = dto.GetType().GetProperty(key.Name).GetValue(dto);
        // A missing record raises Warning, which WebApiExceptionFilter returns as state warn with
        // code 200.
        T entity = DbContext.QueryByKey<T>(id, true) ?? throw new Warning("记录不存在");
        // Mapping onto the loaded entity overwrites each property that the input supplies by name
        // or registered map; properties the input lacks keep their stored values.
        dto.MapTo(entity);
        DbContext.Update(entity);
        return entity;
    }

    /// <summary>
    /// 软删除：IsDeleted = true，记录删除时间与操作人
    /// </summary>
    protected void SoftDelete(string id, string operatorId)
    {
        T entity = DbContext.QueryByKey<T>(id, true) ?? throw new Warning("记录不存在");
        // T must have a settable IsDeleted property; DeletionTime and DeleteUserId are set only
        // when they exist.
        typeof(T).GetProperty("IsDeleted").SetValue(entity, true);
        typeof(T).GetProperty("DeletionTime")?.SetValue(entity, DateTime.Now);
        typeof(T).GetProperty("DeleteUserId")?.SetValue(entity, operatorId);
        DbContext.Update(entity);
    }
}
