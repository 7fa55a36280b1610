/*
 * Describes one line of an outbound note: a quantity of a part taken from a given stock record,
 * linked by id and number to that outbound note, the inbound note behind the stock, the order and
 * the BOM. It keeps both Qty and OutboundQty, and nothing here relates them or checks them against
 * the stock record's available quantity. Unlike the other records, its part attributes have no
 * default, so they are null on a new object until set. UpdateTime also starts as null, while
 * CreateTime starts at the local time of construction.
 */
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 出库单明细
    /// </summary>
    public class WarehouseOutboundDetail
    {
        /// <summary>
        /// Id
        /// </summary>
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public Guid? Id { get; set; }
        /// <summary>
        /// 入库单Id
        /// </summary>
        public Guid? WarehouseInboundId { get; set; }
        /// <summary>
        /// 入库单编号
        /// </summary>
        public string WarehouseInboundNo { get; set; } = string.Empty;
        /// <summary>
        /// 出库单Id
        /// </summary>
        public Guid? WarehouseOutboundId { get; set; }
        /// <summary>
        /// 出库单编号
        /// </summary>
        public string WarehouseOutboundNo { get; set; } = string.Empty;
        /// <summary>
        /// 库存Id
        /// </summary>
        public Guid? WarehouseStockId { get; set; }

        /// <summary>
        /// 型号
        /// </summary>
        public string PartNo { get; set; }
        /// <summary>
        /// 品牌
        /// </summary>
        public string MFG { get; set; }
        /// <summary>
        /// 批次号
        /// </summary>
        public string DateCode { get; set; }
        /// <summary>
        /// 封装
        /// </summary>
        public string Package { get; set; }
        /// <summary>
        /// 数量
        /// </summary>        
        public int Qty { get; set; }
        /// <summary>
        /// 成色
        /// </summary>
        public string Quality { get; set; }
        /// <summary>
        /// 丝印
        /// </summary>
        public string SilkScreen { get; set; }
        /// <summary>
        /// 产地
        /// </summary>
        public string Origin { get; set; }
        /// <summary>
        /// 供应商
        /// </summary>
        public string SupplierName { get; set; }

        /// <summary>
        /// 单价
        /// </summary>
        public decimal? UnitPrice { get; set; }
        /// <summary>
        /// Nullable, so a missing tax stays distinct from zero. Unlike the stock and inbound
        /// records there is no TaxUnitPrice beside it, and TotalPrice is not computed from it here.
        /// </summary>
        public decimal? Tax { get; set; }
        /// <summary>
        /// 总金额
        /// </summary>
        public decimal TotalPrice { get; set; }
        /// <summary>
        /// 出库数量
        /// </summary>
        public int OutboundQty { get; set; }
        /// <summary>
        /// 订单编号
        /// </summary>
        public Guid? OrderId { get; set; } = Guid.Empty;

        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// bom编号
        /// </summary>
        public Guid? BomId { get; set; } = Guid.Empty;

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? UpdateTime { get; set; }
    }
}
