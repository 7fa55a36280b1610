/*
 * Maps the MessageTemplate table. Each row is a template with a numeric type, an owning site, a
 * code, a title, content and a URL.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 消息模板表
    /// </summary>
    [Table("MessageTemplate")]
    public class MessageTemplate
    {
        [Column(IsPrimaryKey = true)]
        public Guid? TemplateID { get; set; }
        public int? TemplateType { get; set; }
        public string OwnSite { get; set; }
        public string TemplateCode { get; set; }
        public string TemplateTitle { get; set; }
        public string TemplateContent { get; set; }
        public string TemplateUrl { get; set; }
    }
}
