using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 反馈对应回复入参
    /// </summary>
    public class FeedbackReplyInputDto
    {
        /// <summary>
        /// 反馈ID
        /// </summary>
        public Guid? ID { get; set; }
        /// <summary>
        /// 回复
        /// </summary>
        public string Content { get; set; }
    }
}
