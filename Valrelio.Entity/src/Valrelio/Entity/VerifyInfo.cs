/*
 * Holds one verification code issued for a user account, mapped to the VerifyInfo table, with
 * creation, expiry and use times and a site number. No timestamp has a default.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// VerifyInfo
    /// </summary>
    [Chloe.Annotations.Table(Name = "VerifyInfo")]
    public class VerifyInfo
    {
        /// <summary>
        /// VerifyID is the only key, so one account may hold many code rows.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid VerifyID { get; set; }
        /// <summary>
        /// UserAccount
        /// </summary>
        public string UserAccount { get; set; }
        /// <summary>
        /// VerifyCode
        /// </summary>
        public string VerifyCode { get; set; }
        /// <summary>
        /// CreateTime
        /// </summary>
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// InvalidTime
        /// </summary>
        public DateTime? InvalidTime { get; set; }
        /// <summary>
        /// VerifyTime
        /// </summary>
        public DateTime? VerifyTime { get; set; }
        /// <summary>
        /// RegSite
        /// </summary>
        public int? RegSite { get; set; }
    }
}
