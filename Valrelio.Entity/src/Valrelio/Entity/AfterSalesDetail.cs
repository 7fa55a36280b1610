using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 售后单明细表
    /// </summary>
    [Chloe.Annotations.Table(Name = "AfterSalesDetail")]
    public class AfterSalesDetail
    {
        /// <summary>
        /// Id
        /// </summary>
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public Guid Id { get; set; } = Guid.Empty;
        /// <summary>
        /// 售后单ID
        /// </summary>
        public Guid? AfterSalesId { get; set; }
        /// <summary>
        /// 售后bomID
        /// </summary>
        public Guid? AfterSalesBomId { get; set; }
        /// <summary>
        /// 型号
        /// </summary>
        public string PartNo { get; set; } = string.Empty;
        /// <summary>
        /// 品牌
        /// </summary>
        public string MFG { get; set; } = string.Empty;
        /// <summary>
        /// 批次
        /// </summary>
        public string DateCode { get; set; } = string.Empty;
        /// <summary>
        /// 封装
        /// </summary>
        public string Package { get; set; } = string.Empty;
        /// <summary>
        /// 包装
        /// </summary>
        public string Packing { get; set; } = string.Empty;
        /// <summary>
        /// 成色
        /// </summary>
        public string Quality { get; set; } = string.Empty;
        /// <summary>
        /// 丝印
        /// </summary>
        public string SilkScreen { get; set; } = string.Empty;
        /// <summary>
        /// 产地
        /// </summary>
        public string Origin { get; set; } = string.Empty;
        /// <summary>
        /// 供应商
        /// </summary>
        public string SupplierName { get; set; } = string.Empty;
        /// <summary>
        /// 关联的入库单ID
        /// </summary>
        public Guid? InboundId { get; set; }
        /// <summary>
        /// 关联的入库单号
        /// </summary>
        public string InboundNo { get; set; } = string.Empty;
        /// <summary>
        /// 关联的出库单ID
        /// </summary>
        public Guid? OutboundId { get; set; }
        /// <summary>
        /// 关联的出库单号
        /// </summary>
        public string OutboundNo { get; set; } = string.Empty;
        /// <summary>
        /// 关联的出库Bom
        /// </summary>
        public Guid? OutboundBomId { get; set; }
        /// <summary>
        /// 订单ID
        /// </summary>
        public Guid OrderId { get; set; }
        /// <summary>
        /// bomID
        /// </summary>
        public Guid BomId { get; set; }
        /// <summary>
        /// 售后数量
        /// </summary>        
        public int Qty { get; set; }
        /// <summary>
        /// 出库数量
        /// </summary>        
        public int OutboundQty { get; set; }
        /// <summary>
        /// 关联已退货数量（入库和调拨）
        /// </summary>
        public int ReturnQty { get; set; }
        /// <summary>
        /// 关联的退供应商的数量
        /// </summary>
        public int ReturnedQty { get; set; }
        /// <summary>
        /// 单价
        /// </summary>
        public decimal UnitPrice { get; set; }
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
    }
}
