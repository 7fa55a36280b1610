/*
 * Chloe mapping of a custom price for a part number and manufacturer, extending AbstractPrice. It
 * adds a price model, a base quantity and price, switches for pricing by amount or by quantity, a
 * no-stock mark and lead-time fields.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "CustomPrice")]
    public class CustomPrice : AbstractPrice
    {
        /// <summary>
        /// 型号
        /// </summary>
        public string PartNo
        {
            get;
            set;
        }

        /// <summary>
        /// 制造商
        /// </summary>
        public string MFG
        {
            get;
            set;
        }

        /// <summary>
        /// 1基础1阶梯2区间
        /// </summary>
        public int? PriceModel
        {
            // PriceModel is a nullable int, so a row with no model stored reads back as null
            // rather than any numbered model.
            get;
            set;
        }

        /// <summary>
        /// 基数
        /// </summary>
        public int? BaseQty
        {
            get;
            set;
        }

        /// <summary>
        /// 单价
        /// </summary>
        public decimal? BasePrice
        {
            get;
            set;
        }

        /// <summary>
        /// 启用金额获取价格
        /// </summary>
        public bool EnabledPrice
        {
            // EnabledPrice and EnabledQty are plain bools, so both default to false and can be
            // switched on independently of each other.
            get;
            set;
        }

        /// <summary>
        /// 启用数量获取价格
        /// </summary>
        public bool EnabledQty
        {
            get;
            set;
        }

        /// <summary>
        /// 标记没货
        /// </summary>
        public bool? MarkNoStock
        {
            // MarkNoStock is nullable, so null, false and true are three distinct stored states.
            get;
            set;
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime
        {
            get;
            set;
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? UpdateTime
        {
            get;
            set;
        }

        /// <summary>
        /// 日期码
        /// </summary>
        public string LeadTime { get; set; }

        /// <summary>
        /// EnabledLeadTimeQty and LeadTimeQty default to false and 0; the class does not tie them
        /// together or require LeadTimeQty to be positive.
        /// </summary>
        public bool EnabledLeadTimeQty { get; set; }
        public int LeadTimeQty { get; set; }
    }
}
