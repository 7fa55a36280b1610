/*
 * AuditLog records one action on an audit, linked by AuditId to Audit.Id, with the acting user,
 * result text, remark and a UTC time.
 */
using Chloe.Annotations;

namespace Valrelio.Entity
{
    public class AuditLog
    {
        [Column(IsPrimaryKey = true)]
        public Guid Id { get; set; }

        public Guid AuditId { get; set; }

        public Guid UserId { get; set; }

        public string UserName { get; set; } = string.Empty;

        public string ProcessResult { get; set; } = string.Empty;

        public string Remark { get; set; } = string.Empty;

        public DateTime CreateTime { get; set; } = DateTime.UtcNow;
    }
}
