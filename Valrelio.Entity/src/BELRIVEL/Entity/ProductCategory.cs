using Chloe.Annotations;
using System;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// 产品图片与文件表
    /// </summary>
    [Table(Name = "File")]
    public class ResourceFile
    {
        /// <summary>
        /// 文件ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid? FileID { get; set; }
        /// <summary>
        /// 文件类型（1分类，2分类图纸，3料号图片，4料号图纸，5料号数据手册，6料号方案
        /// 7分类广告，8品牌，9分类缩略图，15分类图标
        /// 10品牌，11文章图片，12客户Logo，9文章图片，13文章图纸
        /// </summary>
        public int Type { get; set; }
        /// <summary>
        /// 文件路径
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// 料号
        /// </summary>
        public string PartNo { get; set; }
        /// <summary>
        /// 品牌
        /// </summary>
        public string MFG { get; set; }

        /// <summary>
        /// 包装
        /// </summary>
        public string Package { get; set; }
        /// <summary>
        /// 是否默认图片
        /// </summary>
        public bool? IsDefault { get; set; }
        /// <summary>
        /// 时间戳
        /// </summary>
        public int? Timestamp { get; set; }
    }

    [Table(Name = "FileLink")]
    public class FileLink
    {
        [Column(IsPrimaryKey = true)]
        public Guid? ID { get; set; }
        public Guid? ProductID { get; set; }
        public Guid? FileID { get; set; }
        public int? Type { get; set; }
        public string FileName { get; set; }
        public string Url { get; set; }
        public DateTime? CreatTime { get; set; }
        [NotMapped]
        public string PdfUrl { get; set; }
    }
}
