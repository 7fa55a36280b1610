/*
 * Maps one category's custom names and attribute payload both to a database table and to an
 * Elasticsearch document, keyed by category ID.
 */
using System;
using Chloe.Annotations;
using Nest;

namespace Valrelio.Entity
{
    [Table("CategoryAttributeData")]
    [ElasticsearchType(Name = "CategoryAttributeData")]
    public class CategoryAttributeData
    {
        [Column(IsPrimaryKey = true)]
        public int? CategoryID { get; set; }

        [Keyword]
        public string CustomName { get; set; }
        [Keyword]
        public string ParentCustomName { get; set; }
        /// <summary>
        /// Text is analysed into terms for full-text search, unlike the Keyword fields, which match
        /// only whole values.
        /// </summary>
        [Text]
        public string AttributeData {get;set;}
        [Keyword]
        public int State { get; set; } = 1;

        public DateTime CreateTime { get; set; } = DateTime.Now;

        public DateTime UpdateTime { get; set; } = DateTime.Now;
    }
}
