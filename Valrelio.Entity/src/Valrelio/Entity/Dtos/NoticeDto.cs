/*
 * Holds the requests for notices. One class saves a notice with its type, title and content. Two
 * paged query classes, both built on PageParam, list notices and notice logs by creator and time
 * range.
 */
using Valrelio.Entity.Enums;

using TALVARIO.DB;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;

namespace Valrelio.Entity.Dtos
{
    /// <summary>
    /// 新增通知
    /// </summary>
    public class SaveNoticeDto
    {
        /// <summary>
        /// Nullable, so a save request may come with no Id at all.
        /// </summary>
        public int? Id { get; set; }
        /// <summary> 通知类型</summary>
        public int Type { get; set; }
        /// <summary>
        /// TypeName alone is nullable here, while Title and Content start as empty strings.
        /// </summary>
        public string? TypeName { get; set; }
        /// <summary>
        /// 通知标题
        /// </summary>
        public string Title { get; set; } = string.Empty;
        /// <summary>
        /// 通知内容
        /// </summary>
        public string Content { get; set; } = string.Empty;
    }

    /// <summary>
    /// Each filter is nullable, so a query can leave out the notice id, the creator or either end
    /// of the time range.
    /// </summary>
    public class GetNoticeLogPageList : PageParam
    {
        //发布通知id
        public int? NoticeId { get; set; }

        //发布人id
        public Guid? CreatorId { get; set; }

        //开始时间
        public DateTime? StartTime { get; set; }

        //结束时间
        public DateTime? EndTime { get; set; }
    }

    /// <summary>
    /// Type is a non-nullable int and defaults to 0. TypeName and Title default to empty strings
    /// rather than null, while the creator and the time range stay nullable.
    /// </summary>
    public class GetNoticePageList : PageParam
    {
        //通知类型
        public int Type { get; set; }
        //通知类型名称
        public string TypeName { get; set; } = string.Empty;
        //发布人id
        public Guid? CreatorId { get; set; }
        //发送时间开始
        public DateTime? StartTime { get; set; }
        //发送时间结束
        public DateTime? EndTime { get; set; }
        //标题
        public string Title { get; set; } = string.Empty;
    }
}
