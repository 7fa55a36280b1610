/*
 * Describes a held stock record kept apart from the main stock. It is tied to an after-sales case
 * by id and number and carries the same part attributes, prices and costs as the main stock
 * record. Unlike that record it has no inbound note, order or BOM links, and Type starts at 1 on
 * every new object. Details keeps a list of WarehouseSpotStockDetail objects in memory. Details is
 * a public field rather than a property and is marked as not mapped, so the ORM neither stores nor
 * loads it, and each instance gets its own new empty list. The buyer and creator names are not
 * stored either, and both timestamps start at the local time of construction.
 */
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// 暂存库存
    /// </summary>
    public class WarehouseSpotStock
    {
        /// <summary>
        /// Id
        /// </summary>
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public Guid Id { get; set; }
        /// <summary>
        /// 类型 1 售后（默认，预留其他类型）
        /// </summary>
        public int Type { get; set; } = 1;
        /// <summary>
        /// 售后id，特殊处理
        /// </summary>
        public Guid? AfterSalesId { get; set; } = Guid.Empty;
        /// <summary>
        /// 售后编号，特殊处理
        /// </summary>
        public string AfterSalesNo { get; set; } = string.Empty;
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
        /// Nullable, so null marks a missing tax rather than zero; nothing here ties it to
        /// UnitPrice or TaxUnitPrice.
        /// </summary>
        public decimal? Tax { get; set; }
        /// <summary>
        /// Has the same nullable decimal type as on the main stock record, so a value moved between
        /// the two needs no conversion. The class does not recompute it when Qty or UnitPrice
        /// change.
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
        /// 可用数量
        /// 库存可用数量，当前库存可用数量等于产生批次号时的数量
        /// 主要用于出库和入库处理中关联的数量控制
        /// </summary>
        public int AvailableQty { get; set; }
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

        /// <summary>
        /// 明细
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public List<WarehouseSpotStockDetail> Details = new List<WarehouseSpotStockDetail>();
    }
}
