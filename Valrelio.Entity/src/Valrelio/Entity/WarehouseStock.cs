/*
 * Describes one stock record in the warehouse: a lot of a part with its attributes, quantities,
 * purchase price, added costs and links back to the inbound note, order, BOM and buyer that
 * produced it. Every member is a plain auto-property, and nothing here computes one value from
 * another or checks that the quantities agree, so code that writes the record must keep Qty,
 * InboundQty and AvailableQty consistent itself. Only Id carries a column attribute, which marks
 * it as the primary key. BuyerName and CreatorName are excluded from the mapping, so only the ids
 * beside them are stored. CreateTime and UpdateTime start at the local time the object is built.
 */
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 总库存
    /// </summary>
    public class WarehouseStock
    {
        /// <summary>
        /// Id
        /// </summary>
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public Guid Id { get; set; }
        /// <summary>
        /// 批次
        /// </summary>
        public string LotNo { get; set; } = string.Empty;
        /// <summary>
        /// 型号
        /// </summary>
        public string PartNo { get; set; } = string.Empty;
        /// <summary>
        /// 品牌
        /// </summary>
        public string MFG { get; set; } = string.Empty;
        /// <summary>
        /// 批次号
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
        /// 数量
        /// </summary>        
        public int Qty { get; set; }
        /// <summary>
        /// 价格币种
        /// </summary>
        public string Currency { get; set; } = string.Empty;
        /// <summary>
        /// 单价
        /// </summary>
        public decimal? UnitPrice { get; set; }
        /// <summary>
        /// Tax and TaxUnitPrice are nullable, so a missing value can be told apart from zero.
        /// Nothing in this class derives TaxUnitPrice from UnitPrice and Tax, so updating one
        /// leaves the other as it was.
        /// </summary>
        public decimal? Tax { get; set; }
        /// <summary>
        /// The same members with the same nullable types appear on the held stock and inbound
        /// records, so values copied across them need no conversion.
        /// </summary>
        public decimal? TaxUnitPrice { get; set; }
        /// <summary>
        /// 总金额
        /// </summary>
        public decimal TotalPrice { get; set; }
        /// <summary>
        /// 关税
        /// </summary>
        public decimal Tariffs { get; set; }
        /// <summary>
        /// 运费
        /// </summary>
        public decimal Freight { get; set; }
        /// <summary>
        /// 加工费
        /// </summary>
        public decimal ProcessCost { get; set; }
        /// <summary>
        /// 其他成本
        /// </summary>
        public decimal OtherCost { get; set; }
        /// <summary>
        /// 入库单id
        /// </summary>
        public Guid InboundId { get; set; }
        /// <summary>
        /// 入库单编号
        /// </summary>
        public string InboundNo { get; set; } = string.Empty;
        /// <summary>
        /// 入库数量
        /// </summary>
        public int InboundQty { get; set; }
        /// <summary>
        /// 入库类型
        /// </summary>
        public int InboundType { get; set; }
        /// <summary>
        /// 可用数量
        /// 库存可用数量，当前库存可用数量等于产生批次号时的数量
        /// 主要用于出库和入库处理中关联的数量控制
        /// </summary>
        public int AvailableQty { get; set; }
        /// <summary>
        /// 订单编号
        /// </summary>
        public Guid? OrderId { get; set; }
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;
        /// <summary>
        /// bom编号
        /// </summary>
        public Guid? BomId { get; set; }
        /// <summary>
        /// 采购员id
        /// </summary>
        public Guid? BuyerId { get; set; }
        /// <summary>
        /// 采购员
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public string BuyerName { get; set; } = string.Empty;
        /// <summary>
        /// 创建人Id
        /// </summary>
        public Guid? CreatorId { get; set; }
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
        /// 更新时间
        /// </summary>
        public DateTime? UpdateTime { get; set; } = DateTime.Now;
    }
}
