/*
 * Two paging queries: messages filtered by Title, and message templates filtered by TemplateCode.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 消息
    /// </summary>
    public class MessageQuery : BaseQuery
    {
        public string Title { get; set; }
    }

    /// <summary>
    /// 消息模板
    /// </summary>
    public class MessageTemplateQuery : BaseQuery
    {
        public string TemplateCode { get; set; }
    }
}
