using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 原厂标价
    /// 促销价格
    /// </summary>
    [Table(Name = "DisplayStoreCustomPrice")]
    public class DisplayStoreCustomPrice
    {
        /// <summary>
        /// A new Guid is created per instance, so every new object has its own key.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid Id { get; set; } = Guid.NewGuid();

        /// <summary>
        /// 价格明细编号
        /// </summary>
        public Guid DetailId { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int State { get; set; }

        /// <summary>
        /// 型号
        /// </summary>
        public string PartNo { get; set; } = string.Empty;

        /// <summary>
        /// 制造商
        /// </summary>
        public string MFG { get; set; } = string.Empty;

        /// <summary>
        /// 数量（没货的价格）
        /// </summary>
        public int BaseQTY { get; set; }

        /// <summary>
        /// 价格（没货的价格）
        /// </summary>
        public decimal BasePrice { get; set; }

        /// <summary>
        /// 币种（没货的价格）
        /// </summary>
        public string CurrencyName { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 订单明细编号
        /// </summary>
        public Guid? OrderId { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime { get; set; } = DateTime.Now;
    }
}
