using System;
using System.ComponentModel.DataAnnotations;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 文章请求模型
    /// </summary>
    public class ArticleDto
    {
        /// <summary>
        /// 表示 关键字ID，添加时为空
        /// </summary>
        public Guid? ArticleID { get; set; }

        /// <summary>
        /// 文章编号
        /// </summary>
        public string ArticleNo { get; set; }

        /// <summary>
        /// 文章标题
        /// </summary>
        [Required(ErrorMessage = "文章标题不能为空")]
        public string ArticleTitle { get; set; }

        /// <summary>
        /// 自定义名称
        /// </summary>
        [Required(ErrorMessage = "自定义名不能为空")]
        public string CustomName { get; set; }

        /// <summary>
        /// 排序序号
        /// </summary>
        public int? SerialNo { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        [Required(ErrorMessage = "文章类型不能为空")]
        public string ArticleType { get; set; }

        /// <summary>
        /// 子类型编码 子类型编码不为空
        /// </summary>
        public string SubType { get; set; }

        /// <summary>
        /// 发布时间
        /// </summary>
        [Required(ErrorMessage = "发布时间不能为空")]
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
        /// 内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 作者
        /// </summary>
        public string Auther { get; set; }

        /// <summary>
        /// 封面图片URL,作者头像URL
        /// </summary>
        public string CoverUrl { get; set; }

        /// <summary>
        /// 视频URL
        /// </summary>
        public string VideoUrl { get; set; }

        /// <summary>
        /// 标签、关键词
        /// <para>如果是视频 Tag存 VideoMetaInfo 数量</para>
        /// </summary>
        public string Tag { get; set; }

        /// <summary>
        /// 摘要
        /// </summary>
        public string Abstract { get; set; }

        /// <summary>
        /// 文章来源
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// 浏览量
        /// </summary>
        public int? Views { get; set; }

        /// <summary>
        /// 喜欢量
        /// </summary>
        public int? Like { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool? IsEnabled { get; set; }

        /// <summary>
        /// 跳转地址
        /// </summary>
        public string RedirectUrl { get; set; }

        /// <summary>
        /// 是否置顶
        /// </summary>
        public bool? IsTop { get; set; }

        /// <summary>
        /// 分类ID
        /// </summary>
        public int? CategoryID { get; set; }

        /// <summary>
        /// 型号产品ID
        /// </summary>
        public int? ProductID { get; set; }

        /// <summary>
        /// 零件编号（产品型号）
        /// </summary>
        public string PartNo { get; set; }

        /// <summary>
        /// 制造商
        /// </summary>
        public string MFG { get; set; }

        /// <summary>
        /// 视频标题
        /// </summary>
        public string VideoTitle { get; set; }

        /// <summary>
        /// 视频描述
        /// </summary>
        public string VideoDesc { get; set; }

        /// <summary>
        /// 视频图
        /// </summary>
        public string VideoPicUrl { get; set; }

        /// <summary>
        /// 视频长度
        /// </summary>
        public string VideoDuration { get; set; }

        /// <summary>
        /// 视频的一个发布日期
        /// </summary>
        public DateTime? VideoDate { get; set; }

        /// <summary>
        /// 作者ID（VideoAuthor VideoCreator）
        /// </summary>
        public Guid? AuthorID { get; set; }

        /// <summary>
        /// 脚本Json
        /// </summary>
        public string ScriptJson { get; set; }

    }
}
