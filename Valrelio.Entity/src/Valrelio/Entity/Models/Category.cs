/*
 * Maps the Category table through Chloe. It holds a category's name, definition, image, tag,
 * overview, video and article ids, and the audit fields for who changed it and when.
 */
using System.Diagnostics.CodeAnalysis;
using Table = Chloe.Annotations.TableAttribute;
using Column = Chloe.Annotations.ColumnAttribute;

namespace Valrelio.Entity.Models
{
    [Table(nameof(Category))]
    public class Category
    {
        /// <summary>
        /// Primary key. Unlike BingSubmission it has no AutoIncrement mark.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int ID { get; set; }
        /// <summary>分类名称</summary>
        public string CategoryName { get; set; } = "";
        /// <summary>简介/WTC</summary>
        public string Define { get; set; } = "";
        /// <summary>相关图片URL</summary>
        public string RelatedImgUrl { get; set; } = "";
        /// <summary>
        /// The audit strings default to empty, and the two dates take the local time when the
        /// object is built.
        /// </summary>
        public string Tag { get; set; } = "";
        public string CreateBy { get; set; } = "";
        public DateTime CreateAt { get; set; } = DateTime.Now;
        public string UpdateBy { get; set; } = "";
        public DateTime UpdateAt { get; set; } = DateTime.Now;
        /// <summary>产品总览</summary>
        public string OverView { get; set; } = null!;
        /// <summary>视频URL</summary>
        public string VideoUrl { get; set; } = null!;
        public string ArticleIDs { get; set; } = null!;
    }
}
