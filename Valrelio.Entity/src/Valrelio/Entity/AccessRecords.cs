/*
 * Defines the documents kept in an Elasticsearch index through NEST: one record per tracked
 * request, daily counters per IP and per IP segment, a verification state per IP, and an
 * IP-to-location lookup. Most string and date fields are mapped as keyword, so they are matched
 * and grouped as whole terms rather than analysed as text. Three of the types set IdProperty, so
 * indexing a document whose key already exists replaces that document instead of adding another.
 */
using Nest;
using TALVARIO.DB;

namespace Valrelio.Entity
{
    [ElasticsearchType(Name = "AccessRecord")]
    public class AccessRecord
    {
        [Keyword]
        public string IP { get; set; }
        [Keyword]
        public string UserAgent { get; set; }
        [Keyword]
        public string Url { get; set; }
        [Keyword]
        public string Date_IP_UserAgent { get; set; }
        [Keyword]
        public DateTime? CreateTime { get; set; }
        [Keyword]

        public string Session { get; set; }

        [Keyword]
        public string Vti { get; set; } = "";
    }
    /// <summary>
    /// The document id is Date_IP, so there is one counter document per key and writing it again
    /// overwrites it.
    /// </summary>
    [ElasticsearchType(Name = "IPStatistics", IdProperty = nameof(Date_IP))]
    public class IPStatistics
    {
        [Keyword]
        public string Date_IP { get; set; }
        [Keyword]
        public string IP { get; set; }

        [Keyword]
        public DateTime? CreateTime { get; set; }
        public int? Count { get; set; }

    }
    [ElasticsearchType(Name = "IPSegmentStatistics", IdProperty = nameof(Date_IPSegment))]
    public class IPSegmentStatistics
    {
        [Keyword]
        public string Date_IPSegment { get; set; }
        [Keyword]
        public string IPSegment { get; set; }
        public int? Count { get; set; }
        [Keyword]
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// Not written to the index; it exists only on the in-memory object.
        /// </summary>
        [Ignore]
        public int? Type { get; set; }
    }

    /// <summary>
    /// Keyed by IP, so each address has at most one verification document and a new one replaces
    /// the old.
    /// </summary>
    [ElasticsearchType(Name = "AccessIdentify", IdProperty = nameof(IP))]
    public class AccessIdentify
    {
        [Keyword]
        public string IP { get; set; }
        [Keyword]
        public string VerifyCode { get; set; }
        public DateTime? CreateTime { get; set; }
        public DateTime? InvalidTime { get; set; }
        public DateTime? VerifyTime { get; set; }
        public Boolean? Status { get; set; }
   


    }
    [ElasticsearchType(Name = "IPRepository")]
    public class IPRepository
    {
        [Keyword]
        public string IP { get; set; }
        [Keyword]
        public string IPLocation { get; set; }
    }
}
