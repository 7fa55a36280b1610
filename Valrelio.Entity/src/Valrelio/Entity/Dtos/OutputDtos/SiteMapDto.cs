/*
 * Holds one sitemap file record for output, alongside a query class built on BaseQuery that
 * filters sitemaps by type and file name.
 */
using AutoMapper.Configuration.Annotations;
using Valrelio.Entity.Enums;
using System;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    public class SiteMapDto
    {
        public Guid? SiteMapID { get; set; }
        /// <summary>
        /// FileNo is nullable, so a record may have no file number.
        /// </summary>
        public int? FileNo { get; set; }
        public string FileName { get; set; }
        public int UrlCount { get; set; }
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// A plain int in this DTO. The query class below uses a nullable SiteMapTypeEnum instead.
        /// </summary>
        public int SiteMapType { get; set; }
    }

    /// <summary>
    /// Sitemap查询对象
    /// </summary>
    public class SiteMapQueryParam : BaseQuery
    {
        /// <summary>
        /// Sitemap类型
        /// </summary>
        public SiteMapTypeEnum? SiteMapType { get; set; }

        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName { get; set; }
    }
}
