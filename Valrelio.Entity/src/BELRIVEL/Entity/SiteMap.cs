/*
 * Maps sitemap file records to the "SiteMap" table, one row per generated file, with its URL count
 * and type.
 */
using Chloe.Annotations;
using System;

namespace BELRIVEL.Entity
{
    [Table(Name = "SiteMap")]
    public class SiteMap
    {
        [Column(IsPrimaryKey = true)]
        public Guid? SiteMapID { get; set; }
        public int? FileNo { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// UrlCount and CreateTime are non-nullable, so they default to 0 and DateTime.MinValue.
        /// </summary>
        public int UrlCount { get; set; }
        public DateTime CreateTime { get; set; }
        public int SiteMapType { get; set; }
    }
}
