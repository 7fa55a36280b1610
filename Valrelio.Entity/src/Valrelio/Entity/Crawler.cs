/*
 * One class is both the CrawlerList table row in Chloe and a NEST document keyed by ID.
 */
using Chloe.Annotations;
using Nest;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "CrawlerList")]
    [ElasticsearchType(IdProperty = "ID", Name = "Crawler")]
    public class Crawler
    {
        [Column(IsPrimaryKey = true)]
        public Guid? ID { get; set; }
        public int? Type { get; set; }
        /// <summary>
        /// IP, UserAgent and Remark are keywords, matched only exactly and not analyzed.
        /// </summary>
        [Keyword]
        public string IP { get; set; }
        [Keyword]
        public string UserAgent { get; set; }
        public DateTime? CreateTime { get; set; }
        [Keyword]
        public string Remark { get; set; }
    }
}
