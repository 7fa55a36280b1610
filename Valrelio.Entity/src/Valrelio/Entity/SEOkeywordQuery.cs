namespace Valrelio.Entity
{
    /// <summary>
    /// 关键词查询
    /// </summary>
    public class SEOkeywordQuery : BaseQuery
    {
        /// <summary>
        /// 搜索词
        /// </summary>
        public string SKeyword { get; set; }
        /// <summary>
        /// 推广词
        /// </summary>
        public string PKeyword { get; set; }
    }
}
