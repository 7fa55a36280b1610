/*
 * Chloe mapping of a contact person keyed by ContactID, linked to a company by CompanyID and to a
 * saler by SalerID.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "Contact")]
    public class Contact
    {
        [Column(IsPrimaryKey = true)]
        public Guid? ContactID { get; set; }

        public string ContactName { get; set; }

        public Guid? CompanyID { get; set; }

        public Guid? SalerID { get; set; }

        /// <summary>
        /// SalerName, IsNew and ContactTags are NotMapped and exist only in memory.
        /// </summary>
        [NotMapped]
        public string SalerName { get; set; }

        public string Email { get; set; }

        public string Telephone { get; set; }

        public string Fax { get; set; }

        public string QQ { get; set; }

        public string Skype { get; set; }

        public string Position { get; set; }

        public DateTime? CreateTime { get; set; }

        [NotMapped]
        public bool IsNew { get; set; } = false;

        public Guid? PContactID { get; set; }
        /// <summary>
        /// IsMerged is nullable but starts as false, so new contacts are saved as false unless it
        /// is changed.
        /// </summary>
        public bool? IsMerged { get; set; } = false;

        public string Remark { get; set; }
        /// <summary>
        /// ContactTags starts as an empty list, so tags can be added without a null check.
        /// </summary>
        [NotMapped]
        public List<CompanyContactTagRel> ContactTags { get; set; } = new List<CompanyContactTagRel>();
    }
}
