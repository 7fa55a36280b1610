/*
 * Describes the documents kept in Elasticsearch through NEST: one AccessRecord per request, daily
 * hit counters per IP and per IP segment, a per-IP verification record and an IP-to-location
 * lookup. The string properties carry [Keyword], so they are indexed whole and match only exact
 * values, which suits grouping and lookups by IP or URL. IPStatistics, IPSegmentStatistics and
 * AccessIdentify name an IdProperty, so NEST takes the document id from Date_IP, Date_IPSegment or
 * IP. Indexing the same key again therefore replaces the earlier document instead of adding one: a
 * second write for one IP on one date leaves a single counter document.
 */
using Nest;
using System;
using System.ComponentModel.DataAnnotations;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 访问记录
    /// </summary>
    [ElasticsearchType(Name = "AccessRecord")]
    public class AccessRecord
    {
        /// <summary>
        /// IP地址
        /// </summary>
        [Keyword]
        public string IP { get; set; }

        /// <summary>
        /// 浏览器代理
        /// </summary>
        [Keyword]
        public string UserAgent { get; set; }

        /// <summary>
        /// 访问Url
        /// </summary>
        [Keyword]
        public string Url { get; set; }

        /// <summary>
        /// {Date}-{IP}-{UserAgent}
        /// </summary>
        [Keyword]
        public string Date_IP_UserAgent { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [Keyword]
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 会话
        /// </summary>
        [Keyword]
        public string Session { get; set; }

        /// <summary>
        /// 访问令牌 可有可无 但是一定要加
        /// </summary>
        [Keyword]
        public string Vti { get; set; } = "";
    }

    /// <summary>
    /// IP访问次数排行
    /// </summary>
    [ElasticsearchType(Name = "IPStatistics", IdProperty = "Date_IP")]
    public class IPStatistics
    {
        /// <summary>
        /// {Date}-{IP}
        /// </summary>
        [Keyword]
        public string Date_IP { get; set; }

        /// <summary>
        /// IP地址
        /// </summary>
        [Keyword]
        public string IP { get; set; }

        /// <summary>
        /// 记录时间
        /// </summary>
        [Keyword]
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 访问总量
        /// </summary>
        public int? Count { get; set; }
    }

    /// <summary>
    /// IP访问次数排行
    /// </summary>
    [ElasticsearchType(Name = "IPSegmentStatistics", IdProperty = "Date_IPSegment")]
    public class IPSegmentStatistics
    {
        /// <summary>
        /// {Date}-{IP}
        /// </summary>
        [Keyword]
        public string Date_IPSegment { get; set; }

        /// <summary>
        /// IP地址
        /// </summary>
        [Keyword]
        public string IPSegment { get; set; }

        /// <summary>
        /// 访问总量
        /// </summary>
        public int? Count { get; set; }

        /// <summary>
        /// 记录时间
        /// </summary>
        [Keyword]
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// [Ignore] keeps Type out of the NEST mapping and out of the serialized document. A value
        /// set here is never stored in the index and always comes back null when documents are
        /// read, so it exists only on the object in memory, unlike every other property of this
        /// class.
        /// </summary>
        [Ignore]
        public int? Type { get; set; }
    }

    /// <summary>
    /// IP身份识别
    /// </summary>
    [ElasticsearchType(Name = "AccessIdentify", IdProperty = "IP")]
    public class AccessIdentify
    {
        /// <summary>
        /// IP地址
        /// </summary>
        [Keyword]
        public string IP { get; set; }

        /// <summary>
        /// 生成验证码
        /// </summary>
        [Keyword]
        public string VerifyCode { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 失效时间
        /// </summary>
        public DateTime? InvalidTime { get; set; }

        /// <summary>
        /// 验证时间
        /// </summary>
        public DateTime? VerifyTime { get; set; }

        /// <summary>
        /// 验证状态  null创建未验证  true通过验证 false验证失败
        /// </summary>
        public bool? Status { get; set; }
    }

    /// <summary>
    /// IP物理地址库
    /// </summary>
    [ElasticsearchType(Name = "IPRepository")]
    public class IPRepository
    {

        /// <summary>
        /// IP地址
        /// </summary>
        [Keyword]
        public string IP { get; set; }


        /// <summary>
        /// 物理地址
        /// </summary>
        [Keyword]
        public string IPLocation { get; set; }
    }


}
