/*
 * Maps the CategoryPopularProduct table through Chloe. Each row lists a popular product under a
 * category, by manufacturer, part number, description and URL, with an optional product id.
 */
using System.Diagnostics.CodeAnalysis;
using Table = Chloe.Annotations.TableAttribute;
using Column = Chloe.Annotations.ColumnAttribute;

namespace Valrelio.Entity.Models
{
    [Table(nameof(CategoryPopularProduct))]
    public class CategoryPopularProduct
    {
        [Column(IsPrimaryKey = true)]
        public int ID { get; set; }
        /// <summary>分类ID</summary>
        public int CategoryID { get; set; }
        /// <summary>产品ID</summary>
        public int? ProductID { get; set; }
        /// <summary>品牌W/M</summary>
        public string MFG { get; set; } = null!;
        /// <summary>型号W/M</summary>
        public string PartNo { get; set; } = null!;
        /// <summary>w/m描述</summary>
        public string? Description { get; set; }
        /// <summary>产品URL</summary>
        public string? DistributorUrl { get; set; }
        /// <summary>
        /// Audit strings start empty, and the dates take the local time when the object is built.
        /// </summary>
        public string CreateBy { get; set; } = "";
        public DateTime CreateAt { get; set; } = DateTime.Now;
        public string UpdateBy { get; set; } = "";
        public DateTime UpdateAt { get; set; } = DateTime.Now;
    }
}
