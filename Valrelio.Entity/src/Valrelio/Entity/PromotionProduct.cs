/*
 * Describes promotions and the products attached to them. Promotion maps the Promotion table with
 * a database-generated PID, a time window, a spend threshold and a deduction. PromotionProduct
 * rows refer to a promotion through PID and carry their own product, type and deduction values.
 */
using System;
using System.Collections.Generic;
using System.Reflection.Metadata.Ecma335;
using Chloe.Annotations;


namespace Valrelio.Entity
{
    /// <summary>
    /// StartEndTime below is NotMapped, so it is never loaded and stays null unless it is set in
    /// memory.
    /// </summary>
    [Table(Name = "Promotion")]
    public class Promotion
    {
        /// <summary>
        /// 自增Id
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
        /// 活动类型（1、Promotion 2、Bundle5折 3、招新活动）
        /// </summary>
        public string ActivityType { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 生效时间 
        /// </summary>
        public DateTime? EffectiveTime { get; set; }

        /// <summary>
        /// 失效时间
        /// </summary>
        public DateTime? ExpirationTime { get; set; }

        /// <summary>
        /// 活动的生效日期及时间 
        /// </summary>
        [NotMapped]
        public string StartEndTime { get; set; }

        /// <summary>
        /// 最小满足金额
        /// </summary>
        public decimal? MinCharge { get; set; }

        /// <summary>
        /// 扣减金额
        /// </summary>
        public decimal? Deduction { get; set; }

        /// <summary>
        /// 是否启用 1：启用  0：弃用
        /// </summary>
        public bool? IsEnabled { get; set; }

        /// <summary>
        /// 活动描述
        /// </summary>
        public string Description { get; set; }
    }

    public class PromotionProduct
    {

        /// <summary>
        /// 自增Id
        /// </summary>
        [AutoIncrement]
        [Column(IsPrimaryKey = true)]
        public int DID { get; set; }

        /// <summary>
        /// PID is not nullable, so a PromotionProduct always holds a promotion id, and that id is 0
        /// when it was never set.
        /// </summary>
        public int PID { get; set; }
        public int? ProductID { get; set; }

        /// <summary>
        /// ActivityType is int? here but a string on Promotion, so copying it between the two needs
        /// a conversion.
        /// </summary>
        public int? ActivityType { get; set; }

        public decimal? Deduction { get; set; }

        public DateTime? CreateTime { get; set; }


        public string PartNo { get; set; }

        public string MFG { get; set; }

        public string Category { get; set; }

        /// <summary>
        /// GradsList has no initializer and is NotMapped, so it is null after a load until code
        /// assigns it.
        /// </summary>
        [NotMapped]
        /// <summary>
        /// 阶梯价格
        /// </summary>
        public List<PriceGrads> GradsList { get; set; }

        [NotMapped]
        public string PicUrl { get; set; }
    }
}
