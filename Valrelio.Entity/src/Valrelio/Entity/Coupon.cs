/*
 * Chloe mapping of a coupon definition keyed by CouponID, with nullable amounts and effective and
 * expiration times.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "Coupon")]
    public class Coupon
    {
        [Column(IsPrimaryKey = true)]
        public Guid? CouponID { get; set; }
        public string CouponCode { get; set; }
        public string CouponName { get; set; }
        public int? CouponType { get; set; }
        public string PicUrl { get; set; }
        /// <summary>
        /// FaceAmount, MinimumCharge and Discount are all nullable, so a row may hold any subset of
        /// them. This class does not tie which one applies to CouponType.
        /// </summary>
        public decimal? FaceAmount { get; set; }
        public decimal? MinimumCharge { get; set; }
        public decimal? Discount { get; set; }
        public DateTime? CreateTime { get; set; }
        public DateTime? EffectiveTime { get; set; }
        public DateTime? ExpirationTime { get; set; }
        /// <summary>
        /// 期限时间，用于查询
        /// </summary>
        [NotMapped]
        public string StartEndTime { get; set; }
        public string Description { get; set; }
        public bool? IsEnabled { get; set; }
    }
}
