/*
 * Maps an article to the Article table. It is keyed by the Guid ArticleID, while ArticleNo is a
 * separate string number. The two keys serve different links: ArticleProduct and ArticleTag join
 * on ArticleNo, whereas ArticleFAQ and ArticleComments join on ArticleID. Changing either value on
 * an existing article therefore cuts off the rows that use it. Besides the text, the row carries
 * publishing data, counters, optional video details and single-product fields (ProductID, PartNo,
 * MFG).
 */
using Chloe.Annotations;
using System;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// Chloe maps every public property below to a column of the same name, since none is marked
    /// [NotMapped]. IsEnabled and IsTop are nullable bools although their summaries speak of 1 and
    /// 0, so null is a third state readers must handle; IsHandPick, by contrast, is a plain int.
    /// Views and Like are nullable too, so adding 1 to a null Views gives null, not 1.
    /// </summary>
    [Table(Name = "Article")]
    public class Article
    {
        /// <summary>
        /// 文章ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid? ArticleID { get; set; }

        /// <summary>
        /// 文章编号
        /// </summary>
        public string ArticleNo { get; set; }

        /// <summary>
        /// 文章标题
        /// </summary>
        public string ArticleTitle { get; set; }

        /// <summary>
        /// 文章UrlName
        /// </summary>
        public string CustomName { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        public int? SerialNo { get; set; }

        /// <summary>
        /// 文章类型
        /// </summary>
        public string ArticleType { get; set; }

        /// <summary>
        /// 文章子类型
        /// </summary>
        public string SubType { get; set; }

        /// <summary>
        /// 发布时间
        /// </summary>
        public DateTime? PublishTime { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 语言
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// 文章内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 作者
        /// </summary>
        public string Auther { get; set; }

        /// <summary>
        /// 封面图片地址
        /// </summary>
        public string CoverUrl { get; set; }

        /// <summary>
        /// 视频链接
        /// </summary>
        public string VideoUrl { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        public string Tag { get; set; }

        /// <summary>
        /// 摘要
        /// </summary>
        public string Abstract { get; set; }

        /// <summary>
        /// 来源
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// 浏览量
        /// </summary>
        public int? Views { get; set; }

        /// <summary>
        /// 点赞数
        /// </summary>
        public int? Like { get; set; }

        /// <summary>
        /// 是否启用 1 启用 0禁用
        /// </summary>
        public bool? IsEnabled { get; set; }

        /// <summary>
        /// 跳转链接
        /// </summary>
        public string RedirectUrl { get; set; }

        /// <summary>
        /// 是否置顶文章 1置顶 0不置顶
        /// </summary>
        public bool? IsTop { get; set; }
        /// <summary>
        /// 目录Id
        /// </summary>
        public int? CategoryID { get; set; }
        /// <summary>
        /// ProductID
        /// </summary>
        public int? ProductID { get; set; }

        /// <summary>
        /// PartNo
        /// </summary>
        public string PartNo { get; set; }
        /// <summary>
        /// MFG
        /// </summary>
        public string MFG { get; set; }

        /// <summary>
        /// 视频 标题
        /// </summary>
        public string VideoTitle { get; set; }
        /// <summary>
        /// 视频描述
        /// </summary>
        public string VideoDesc { get; set; }
        /// <summary>
        /// 视频图片
        /// </summary>
        public string VideoPicUrl { get; set; }
        /// <summary>
        /// 视频时长 例如  00:00:00
        /// </summary>
        public string VideoDuration { get; set; }
        /// <summary>
        /// 视频上传日期
        /// </summary>
        public DateTime?  VideoDate { get; set; }

        /// <summary>
        /// 发布人ID
        /// </summary>
        public Guid? AuthorID { get; set; }

        /// <summary>
        /// 脚本拼接
        /// </summary>
        public string ScriptJson { get; set; }

        /// <summary>
        /// 是否可作为独立页面 0 否  1 是
        /// </summary>
        public int IsHandPick { get; set; }
    }
}
