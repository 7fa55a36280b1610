using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 出库单
    /// </summary>
    public class WarehouseOutbound
    {
        /// <summary>
        /// Id
        /// </summary>
        public Guid? Id { get; set; }
        /// <summary>
        /// 编号
        /// </summary>
        public string No { get; set; } = string.Empty;
        /// <summary>
        /// 订单编号
        /// </summary>
        public Guid? OrderId { get; set; }
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;
        /// <summary>
        /// 总成本（不含税的金额，产生应收款时计算回款金额的依据）
        /// </summary>
        public decimal UntaxAmount { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string CustomerName { get; set; } = string.Empty;
        /// <summary>
        /// 价格币种
        /// </summary>
        public string Currency { get; set; } = string.Empty;
        /// <summary>
        /// 总金额（含税且含运费的金额,应收金额）
        /// </summary>
        public decimal TotalAmount { get; set; }
        /// <summary>
        /// 运费（RMB）
        /// </summary>
        public decimal Freight { get; set; }
        /// <summary>
        /// 销售
        /// </summary>
        public Guid? SalesId { get; set; } = Guid.Empty;
        /// <summary>
        /// 销售
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public string SalesName { get; set; } = string.Empty;
        /// <summary>
        /// 销售员id
        /// </summary>
        public Guid? BuyerId { get; set; } = Guid.Empty;
        /// <summary>
        /// 销售员
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public string BuyerName { get; set; } = string.Empty;
        /// <summary>
        /// 创建人id
        /// </summary>
        public Guid? CreatorId { get; set; } = Guid.Empty;
        /// <summary>
        /// 创建人
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public string CreatorName { get; set; } = string.Empty;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;
        /// <summary>
        /// 明细数量
        /// </summary>
        public int Num { get; set; }
    }
}
