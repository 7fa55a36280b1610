/*
 * Gathers shared constants and lookup tables: image paths, default sales user names, Redis key
 * prefixes and database numbers, Elasticsearch index names, page sizes, languages, currencies,
 * host-to-language mappings, RabbitMQ names, outbound link targets and validation patterns.
 * Members are const or static; const values are compiled into each calling assembly, so changing
 * one needs those assemblies rebuilt, while static readonly ones are read at run time. Index names
 * stay lowercase, as Elasticsearch requires. PasswordPattern's class includes both \s and \S, so
 * any characters pass and only a length of 8 to 20 is enforced.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// 常量
    /// </summary>
    public class Constant
    {
        /// <summary>
        /// 密钥
        /// </summary>
        public const string Secret = "CHANGE_ME_SECRET";

        /// <summary>
        /// 密钥
        /// </summary>
        public const string SecretKey = "CHANGE_ME_SECKEY";

        #region 页面图片路径
        /// <summary>
        /// 企业ID
        /// </summary>
        public const string CompanyID = "3c29afd6-24c4-47ec-9cdb-4a659504033b";

        /// <summary>
        /// 加载图片
        /// </summary>
        public const string LoadingPic = "/assets/images/loading.gif";

        /// <summary>
        /// 无图时加载的图片
        /// </summary>
        public const string NoPicture = "/assets/images/load-failure.png";

        /// <summary>
        /// 无货时加载的图片
        /// </summary>
        public const string NoProducts = "/assets/images/noproducts.jpg";
        /// <summary>
        /// 存储图标
        /// </summary>
        public const string ValrelioIcon = "/assets/images/valrelio.ico";
        /// <summary>
        /// 原厂制作
        /// </summary>
        public const string OriginalPic = "img/mfg/original.jpg";

        /// <summary>
        /// 原厂
        /// </summary>
        public const string OriginalMfg = "Original";

        #endregion

        #region 系统常用用户

        /// <summary>
        /// 新会员默认的销售代表
        /// </summary>
        public const string InitSaler = "DefaultSales";

        /// <summary>
        /// 临时销售
        /// </summary>
        public const string TempSaler = "Sales5";

        #endregion

        #region Redis 缓存Key前缀

        /// <summary>
        /// 系统配置
        /// </summary>
        public const string RedisKey_Setting = "Setting";

        /// <summary>
        /// 下拉列表
        /// </summary>
        public const string RedisKey_Config = "Config";

        /// <summary>
        /// 业务数据字典
        /// </summary>
        public const string RedisKey_Dict = "Dictionary";

        /// <summary>
        /// 汇率
        /// </summary>
        public const string RedisKey_ExchangeRate = "ExchangeRate";

        /// <summary>
        /// 价格公式
        /// </summary>
        public const string RedisKey_PriceFormula = "PriceFormula";

        /// <summary>
        /// 开启追踪
        /// </summary>
        public const string RedisKey_EnabledTrace = "EnabledTrace";

        /// <summary>
        /// 所有分类
        /// </summary>
        public const string RedisKey_AllCategorys = "AllCategorys";

        /// <summary>
        /// 类别数
        /// </summary>
        public const string RedisKey_CategoryCount = "CategoryCount";

        /// <summary>
        /// 一级类别
        /// </summary>
        public const string RedisKey_MainCategorys = "MainCategorys";

        /// <summary>
        /// 精选一级类别
        /// </summary>
        public const string RedisKey_MainFeaturedCategorys = "MainFeaturedCategorys";

        /// <summary>
        /// 二级类别
        /// </summary>
        public const string RedisKey_ChildCategorys = "ChildCategorys";

        /// <summary>
        /// 精选二级类别
        /// </summary>
        public const string RedisKey_FeaturedChildCategorys = "FeaturedChildCategorys";

        /// <summary>
        /// 热门类别
        /// </summary>
        public const string RedisKey_PopularCategorys = "PopularCategorys";

        /// <summary>
        /// 所有制造商
        /// </summary>
        public const string RedisKey_AllBrands = "AllBrands";

        /// <summary>
        /// 制造商数
        /// </summary>
        public const string RedisKey_BrandCount = "BrandCount";

        /// <summary>
        /// 自定义精选制造商
        /// </summary>
        public const string RedisKey_CustomBrands = "CustomBrands";

        /// <summary>
        /// 精选制造商
        /// </summary>
        public const string RedisKey_FeaturedBrands = "FeaturedBrands";

        /// <summary>
        /// 导航栏制造商
        /// </summary>
        public const string RedisKey_NavBrands = "NavBrands";

        /// <summary>
        /// 分类品牌关系
        /// </summary>
        public const string RedisKey_BrandCategoryMaps = "BrandCategoryMaps";

        /// <summary>
        /// 销售代表 指针
        /// </summary>
        public const string RedisKey_SalerIDCursor = "SalerIDCursor";

        /// <summary>
        /// 会话黑名单
        /// </summary>
        public const string RedisKey_BlackSession = "BlackSession";
        /// <summary>
        /// 重要属性名
        /// </summary>
        public const string RedisKey_ImportantAttributeName = "ImportantAttributeName";

        #endregion


        #region 水印图片路径
        /// <summary>
        /// 水印背景图片
        /// </summary>
        public const string WaterMarkBgPic = "/assets/media/common/basepicture.jpg";
        #endregion

        #region 服务名称
        /// <summary>
        /// Task服务名称
        /// </summary>
        public const string TaskServiceName = "TaskManagerServiceBus";
        #endregion

        #region ES索引名称
        /// <summary>
        /// 爬虫
        /// </summary>
        public const string ESCrawlerIndex = "crawlerindex";
        /// <summary>
        /// 访问记录
        /// </summary>
        public const string ESAccessRecordIndex = "accessrecordindex";
        /// <summary>
        /// 访问统计
        /// </summary>
        public const string ESAccessStatisticsIndex = "accessstatisticsindex";
        /// <summary>
        /// IP段范围统计
        /// </summary>
        public const string ESIPSegmentStatisticsIndex = "ipsegmentstatisticsindex";
        /// <summary>
        /// 访问认定
        /// </summary>
        public const string ESAccessIdentifyIndex = "accessidentifyindex";
        /// <summary>
        /// IP段判断 IP最新状态库
        /// </summary>
        public const string ESIPRepository = "iprepository";
        /// <summary>
        /// 分类特性数据
        /// </summary>
        public const string CategoryAttributeDataIndex = "categoryattributedataindex";
        #endregion

        #region 默认分页大小
        /// <summary>
        /// 默认分页大小
        /// </summary>
        public const int DefSize = 20;

        /// <summary>
        /// 10
        /// </summary>
        public const int Size10 = 10;
        /// <summary>
        /// 20
        /// </summary>
        public const int Size20 = 20;

        /// <summary>
        /// 50
        /// </summary>
        public const int Size50 = 50;
        #endregion

        /// <summary>
        /// Supported interface languages; each entry pairs the Language key with a Chinese label
        /// and the language's own name for display, e.g. Russian shown as "русский". The Language
        /// strings are the same ones DomainLangMaps yields, so the value found for a host can be
        /// matched to its entry here. As a static field, this one list is shared by every caller in
        /// the process.
        /// </summary>
        public static List<LanguageModel> LanguageList = new List<LanguageModel>()
        {
            new LanguageModel(){ Language = "English",  LanguageCN = "英文", Text = "English"},
            new LanguageModel(){ Language = "Russian",  LanguageCN = "俄语", Text = "русский"},
        };

        /// <summary>
        /// Supported currencies in the order USD, HKD, CNY, EUR, each with its ISO 4217 code,
        /// Chinese name, display text equal to the code, and symbol. The codes are the keys of
        /// CurrencySymbolMaps, so a currency added here has no symbol lookup there until that map
        /// gets the same key.
        /// </summary>
        public static List<CurrencyModel> CurrencyList = new List<CurrencyModel>()
        {
            new CurrencyModel(){ Currency = "USD",  CurrencyCN = "美元", Text = "USD", Symbol = "$"},
            new CurrencyModel(){ Currency = "HKD",  CurrencyCN = "港币", Text = "HKD", Symbol = "HK$"},
            new CurrencyModel(){ Currency = "CNY",  CurrencyCN = "人民币", Text = "CNY", Symbol = "¥"},
            new CurrencyModel(){ Currency = "EUR",  CurrencyCN = "欧元", Text = "EUR", Symbol = "€"},
        };

        /// <summary>
        /// Looks up a symbol by currency code, e.g. "HKD" gives "HK$". With the default comparer,
        /// keys match ordinally and case-sensitively, so "hkd" finds nothing; the indexer throws
        /// KeyNotFoundException for an unlisted code, while TryGetValue returns false instead.
        /// </summary>
        public static Dictionary<string, string> CurrencySymbolMaps = new Dictionary<string, string>()
        {
            { "USD", "$" },
            { "HKD", "HK$" },
            { "CNY", "￥" },
            { "EUR", "€" }
        };

        /// <summary>
        /// Maps a host name to a Language value from LanguageList, e.g. the second host gives
        /// "Russian", which then finds the LanguageList entry whose Text is "русский". Matching is
        /// exact and case-sensitive, so a host that differs in case, carries a port or lacks the
        /// leading www has no entry, and the indexer throws for it.
        /// </summary>
        public static Dictionary<string, string> DomainLangMaps = new Dictionary<string, string>()
        {
            { "www.storefront.example", "English" },
            { "www.storefront-ru.example", "Russian" },
        };

        #region 正则常量
        /// <summary>
        /// 手机号码
        /// </summary>
        public const string PhonePattern = "^(?:\\(?[0\\+]\\d{2,3}\\)?)[\\s-]?(?:(?:\\(0{1,3}\\))?[0\\d]{1,4})[\\s-](?:[\\d]{7,8}|[\\d]{3,4}[\\s-][\\d]{3,4})$";

        /// <summary>
        /// 移动电话号码
        /// </summary>
        public const string MobiePattern = "^(?:\\(?[0\\+]?\\d{1,3}\\)?)[\\s-]?(?:0|\\d{1,4})[\\s-]?(?:(?:13\\d{9})|(?:\\d{7,8}))$";

        /// <summary>
        /// 邮箱
        /// </summary>
        public const string EmailPattern = "^(\\w-*\\.*)+@(\\w-?){1,30}(\\.\\w{2,})+$";

        /// <summary>
        /// 密码
        /// </summary>
        public const string PasswordPattern = "^[A-Za-z\\d\\s\\S]{8,20}$";
        /// <summary>
        /// Ip段A B C
        /// </summary>
        public const string IpSegmentPattern = "((\\d{1,3}\\.){3,})(\\d{1,3})";
        /// <summary>
        /// Ip段A B C
        /// </summary>
        public const string IpSegment1Pattern = "((\\d{1,3}\\.){2,})(\\d{1,3}\\.\\d{1,3})";


        /// <summary>
        /// 仅包含数字
        /// </summary>
        public const string NumberPattern = "^[0-9]*$";
        #endregion
    }

    /// <summary>
    /// 传输对象
    /// </summary>
    public class SignalREntity
    {
        /// <summary>
        /// SignalREntity carries three plain strings with no validation; each defaults to null
        /// until set.
        /// </summary>
        public string ConnectionId { get; set; }

        /// <summary>
        /// Held as a string rather than a Guid, so the same ID written in another case or with
        /// braces is a different value to any string comparison.
        /// </summary>
        public string GCompanyID { get; set; }

        /// <summary>
        /// None of these three members is parsed or checked here, so a malformed ID passes through
        /// unchanged.
        /// </summary>
        public string MemberID { get; set; }
    }

    /// <summary>
    /// RabbitMQ消息
    /// </summary>
    public static class RabbitMQConst
    {
        /// <summary>
        /// 消息类型常量，交换机类型，表示直接交换机
        /// </summary>
        public static readonly string StoretSyncExchange = "StoretSyncExchange";
        /// <summary>
        /// 消息类型常量，交换机类型，表示直接交换机
        /// </summary>
        public static readonly string StoretSyncRoute = "StoretSyncRoute";
        /// <summary>
        /// 消息类型常量，交换机类型，表示直接交换机
        /// </summary>
        public static readonly string StoretSyncQueue = "StoretSyncQueue";
        /// <summary>
        /// 消息类型常量，交换机类型，表示直接交换机
        /// </summary>
        public static readonly string StoretSyncType = "direct";
    }

    /// <summary>
    /// 链接数组
    /// </summary>
    public static class InquirieURL
    {
        /// <summary>
        /// These links are static readonly rather than const, so the string is read from this
        /// assembly at run time and a change takes effect without rebuilding callers.
        /// </summary>
        public static readonly string Google = "https://www.google.com/";
        /// <summary>
        /// This entry has no trailing slash while the others end with one, so code that joins a
        /// path onto these must handle both forms.
        /// </summary>
        public static readonly string Bing = "https://www.bing.com";
        /// <summary>
        /// 跳转到Octopart
        /// </summary>
        public static readonly string Octopart = "https://octopart.com/";
        /// <summary>
        /// 跳转到我们官网
        /// </summary>
        public static readonly string Valrelio = "https://www.storefront.example/";

    }

    /// <summary>
    /// Redis数据库所有存储的命名空间，保持系统唯一，不可重复
    /// </summary>
    public static class RedisDB
    {
        /// <summary>
        /// 默认DB
        /// </summary>
        public static readonly int DB = 0;
        /// <summary>
        /// DB1，现存储权限信息
        /// </summary>
        public static readonly int DB1 = 1;
        /// <summary>
        /// DB2
        /// </summary>
        public static readonly int DB2 = 2;
        /// <summary>
        /// DB3
        /// </summary>
        public static readonly int DB3 = 3;
        /// <summary>
        /// DB4
        /// </summary>
        public static readonly int DB4 = 4;
        /// <summary>
        /// DB5
        /// </summary>
        public static readonly int DB5 = 5;
        /// <summary>
        /// DB6
        /// </summary>
        public static readonly int DB6 = 6;
        /// <summary>
        /// DB7
        /// </summary>
        public static readonly int DB7 = 7;
        /// <summary>
        /// DB8
        /// </summary>
        public static readonly int DB8 = 8;
        /// <summary>
        /// DB9
        /// </summary>
        public static readonly int DB9 = 9;
        /// <summary>
        /// DB10
        /// </summary>
        public static readonly int DB10 = 10;
        /// <summary>
        /// DB11
        /// </summary>
        public static readonly int DB11 = 11;
        /// <summary>
        /// DB12
        /// </summary>
        public static readonly int DB12 = 12;
        /// <summary>
        /// DB13
        /// </summary>
        public static readonly int DB13 = 13;
        /// <summary>
        /// DB14
        /// </summary>
        public static readonly int DB14 = 14;
        /// <summary>
        /// DB15
        /// </summary>
        public static readonly int DB15 = 15;
    }
}
