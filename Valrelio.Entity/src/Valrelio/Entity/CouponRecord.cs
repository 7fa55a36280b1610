/*
 * Records a coupon use: the coupon code, the user and the time it was used, keyed by RecordID.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "CouponRecord")]
    public class CouponRecord
    {
        [Column(IsPrimaryKey = true)]
        public Guid? RecordID { get; set; }
        public string CouponCode { get; set; }
        public Guid? UserID { get; set; }
        public DateTime? UsedTime { get; set; }
    }
}
