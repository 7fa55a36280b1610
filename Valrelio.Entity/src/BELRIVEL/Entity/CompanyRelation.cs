/*
 * Maps a pairing of two companies, and a list of blocked company names.
 */
using Chloe.Annotations;
using System;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 公司关系表
    /// </summary>
    [Table(Name = "CompanyRelation")]
    public class CompanyRelation
    {
        /// <summary>
        /// CompanyID_A and CompanyID_B hold the two company ids of one pairing. The class sets no
        /// order between them.
        /// </summary>
        public Guid? CompanyID_A { get; set; }
        public Guid? CompanyID_B { get; set; }
        /// <summary>
        /// Nullable flag, so a row can be true, false or null.
        /// </summary>
        public bool? IsDeleted { get; set; }
    }
    
    /// <summary>
    /// 公司黑名单
    /// </summary>
    [Table(Name = "CompanyBlack")]
    public class CompanyBlack
    {
        /// <summary>
        /// Company name as plain text, the table's only column.
        /// </summary>
        public string CompanyName { get; set; }

    }
}
