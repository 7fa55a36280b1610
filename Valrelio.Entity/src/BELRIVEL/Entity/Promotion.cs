/*
 * Maps promotion campaigns to the "Promotion" table through Chloe attributes, and describes the
 * products in a campaign with PromotionProduct, which carries a PID of the same type as
 * Promotion's key. PromotionProduct has no Table attribute here. Its ActivityType is an int? while
 * Promotion's is a string.
 */
using Chloe.Annotations;
using System;
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 促销活动
    /// </summary>
    [Table(Name = "Promotion")]
    public class Promotion
    {
        /// <summary>
        /// PID is generated by the database on insert, so a new Promotion needs no key value before
        /// it is saved.
        /// </summary>
        [AutoIncrement]
        [Column(IsPrimaryKey = true)]
        public int PID { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string ActivityName { get; set; }
        /// <summary>
        /// 活动标签
        /// </summary>
        public string ActivityTag { get; set; }
        /// <summary>
        /// 活动类型
        /// </summary>
        public string ActivityType { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? EffectiveTime { get; set; }
        /// <summary>
        /// 截止时间
        /// </summary>
        public DateTime? ExpirationTime { get; set; }
        /// <summary>
        /// StartEndTime is marked NotMapped, so Chloe neither reads nor writes it and it stays null
        /// after a load unless code sets it.
        /// </summary>
        [NotMapped]
        public string StartEndTime { get; set; }
        /// <summary>
        /// 门槛金额
        /// </summary>
        public decimal? MinCharge { get; set; }
        /// <summary>
        /// 折扣
        /// </summary>
        public decimal? Deduction { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public bool? IsEnabled { get; set; }
        /// <summary>
        /// 活动描述
        /// </summary>
        public string Description { get; set; }
    }

    public class PromotionProduct
    {
        [AutoIncrement]
        [Column(IsPrimaryKey = true)]
        public int DID { get; set; }
        /// <summary>
        /// PID holds the owning Promotion's key, which lets the product rows be grouped under one
        /// campaign.
        /// </summary>
        public int PID { get; set; }
        public int? ProductID { get; set; }
        public int? ActivityType { get; set; }
        public decimal? Deduction { get; set; }
        public DateTime? CreateTime { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public string Category { get; set; }

        /// <summary>
        /// GradsList and PicUrl are NotMapped and are empty after a load until calling code fills
        /// them.
        /// </summary>
        [NotMapped]
        public List<PriceGrads> GradsList { get; set; }
        [NotMapped]
        public string PicUrl { get; set; }
    }
}
