/*
 * Article is a row of the Article table holding one article in one language, with content, media,
 * display flags and counters. It can point to an author through AuthorID and to a product through
 * ProductID, PartNo and MFG; ArticleNo is the value other article tables use to link to it.
 * Nullable flags and counters let null stand apart from false or zero.
 */
using TALVARIO.DB;
using TALVARIO.Util;

namespace Valrelio.Entity
{
    [Chloe.Annotations.Table(Name = "Article")]
    public class Article
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public Guid? ArticleID { get; set; }
        public string ArticleNo { get; set; }
        public string ArticleTitle { get; set; }
        public string CustomName { get; set; }
        public int? SerialNo { get; set; }
        public string ArticleType { get; set; }
        public string SubType { get; set; }
        /// <summary>
        /// Kept apart from CreateTime, so the shown date can differ from when the row was made.
        /// </summary>
        public DateTime? PublishTime { get; set; }
        public DateTime? CreateTime { get; set; }
        public string Language { get; set; }
        public string Content { get; set; }
        public string Auther { get; set; }
        public string CoverUrl { get; set; }
        public string VideoUrl { get; set; }
        public string Tag { get; set; }
        public string Abstract { get; set; }
        public string Source { get; set; }
        /// <summary>
        /// Nullable, so an article never counted holds null rather than 0.
        /// </summary>
        public int? Views { get; set; }
        public int? Like { get; set; }
        public bool? IsEnabled { get; set; }
        public string RedirectUrl { get; set; }
        public bool? IsTop { get; set; }
        public int? CategoryID { get; set; }
        /// <summary>
        /// The product link is held both as an id and as part number with manufacturer.
        /// </summary>
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public string VideoTitle { get; set; }
        public string VideoDesc { get; set; }
        public string VideoPicUrl { get; set; }
        public string VideoDuration { get; set; }
        public DateTime? VideoDate { get; set; }
        public Guid? AuthorID { get; set; }
        public string ScriptJson { get; set; }

        /// <summary>
        /// A non-nullable int rather than a bool, so it is 0 unless set.
        /// </summary>
        public int IsHandPick { get; set; }
    }
}
