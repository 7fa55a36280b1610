/*
 * Chloe row that links a UserID to a CouponID, recording the user's name and a creation time.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "CouponLink")]
    public class CouponLink
    {
        /// <summary>
        /// With AutoIncrement, the database assigns ID on insert, so any value set here is not
        /// written.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        [AutoIncrement]
        public int ID { get; set; }
        public Guid? UserID { get; set; }
        public Guid? CouponID { get; set; }
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// 用户名称
        /// </summary>
        public string UserName { get; set; }
    }
}
