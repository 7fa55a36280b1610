/*
 * Maps the Feedback table: a submitted message with subject, email and content, up to three
 * picture URLs, and reply fields. Every property is nullable or a reference type, so an unanswered
 * row can carry null in IsReply, Reply and ReplyTime.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 反馈表
    /// </summary>
    [Table(Name = "Feedback")]
    public class Feedback
    {
        [Column(IsPrimaryKey = true)]
        public Guid? ID { get; set; }
        public string Subject { get; set; }
        public string Email { get; set; }
        public string Content { get; set; }
        public DateTime? CreateTime { get; set; }
        public bool? IsReply { get; set; }
        public string Reply { get; set; }
        public DateTime? ReplyTime { get; set; }
        public string PicUrl1 { get; set; }
        public string PicUrl2 { get; set; }
        public string PicUrl3 { get; set; }
    }
}
