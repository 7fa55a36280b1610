/*
 * Audit is one approval record, pointing to the item under review by SourceId and Source, with its
 * state, role, creator, auditor and action strings for passing, rejecting and reversing either.
 * TypeName and ExecutorName are not mapped. Its times default to UTC, unlike classes that use
 * local time.
 */
using Chloe.Annotations;

namespace Valrelio.Entity
{
    public class Audit
    {
        [Column(IsPrimaryKey = true)]
        public Guid Id { get; set; }

        public string Name { get; set; } = string.Empty;

        [NotMapped]
        public string TypeName { get; set; }

        public int Type { get; set; } = 0;

        public Guid SourceId { get; set; } = Guid.Empty;

        public string Source { get; set; } = string.Empty;

        /// <summary>
        /// A new record starts in state 1, not 0.
        /// </summary>
        public int State { get; set; } = 1;

        public Guid ExecutorId { get; set; }

        public Guid CreatorId { get; set; }
        public string CreatorName { get; set; }


        public Guid RoleId { get; set; } = Guid.Empty;

        public Guid NextId { get; set; } = Guid.Empty;

        public string PassExecute { get; set; } = string.Empty;

        public string AntiPassExecute { get; set; } = string.Empty;

        public string RejectExecute { get; set; } = string.Empty;

        public string AntiRejectExecute { get; set; } = string.Empty;

        public string Remark { get; set; } = string.Empty;

        public Guid AuditorId { get; set; } = Guid.Empty;

        public string AuditorName { get; set; } = string.Empty;

        [NotMapped]
        public string ExecutorName { get; set; } = string.Empty;

        public DateTime CreateTime { get; set; } = DateTime.UtcNow;

        public DateTime UpdateTime { get; set; } = DateTime.UtcNow;

        public int IsPresentedAgain { get; set; }
        public DateTime SubmitTime { get; set; }
        public string ApproverIDs { get; set; }
        public Guid CreatorRoleId { get; set; }
        public string CreatorRoleName { get; set; }
        public string Creator { get; set; }
        public string CreatorIds { get; set; }
        public DateTime ExpectedCompletionTime { get; set; }
        public Guid? SubmitterID { get; set; }
        public Guid? ProcessSheetId { get; set; }
    }
}
