/*
 * Describes an inbound note: a single part line with its attributes, quantity, price and added
 * costs, the source document it came from, and links to order, BOM, buyer and creator. State is
 * stored as an int. Each time an object is built, the initializer converts a
 * WarehouseInboundStateEnum member through EnumExtension.ToInt, so stored rows depend on that enum
 * keeping its integer values. Id is a nullable Guid marked as the primary key, so a new object
 * carries no key until one is assigned. Besides the costs found on stock records it also has
 * TestingFee. The buyer and creator names are not mapped and are not stored.
 */
using Valrelio.Entity.Enums;
using TALVARIO.Util;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 入库单
    /// </summary>
    public class WarehouseInbound
    {
        /// <summary>
        /// Id
        /// </summary>
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public Guid? Id { get; set; }
        /// <summary>
        /// 编号
        /// </summary>
        public string No { get; set; } = string.Empty;
        /// <summary>
        /// 类型
        /// </summary>
        public int Type { get; set; }
        /// <summary>
        /// 来源Id（采购单Id，退货单Id，调拨单Id）
        /// </summary>
        public Guid? SourceId { get; set; } = Guid.Empty;
        /// <summary>
        /// 来源编号（采购单编号，退货单编号，调拨单编号）
        /// </summary>
        public string SourceNo { get; set; } = string.Empty;
        /// <summary>
        /// 状态（默认为已出货，关联采购之后为待入库）
        /// </summary>
        public int State { get; set; } = EnumExtension.ToInt(WarehouseInboundStateEnum.Shipped);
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
        /// Nullable, so an unset tax stays distinct from zero; nothing in this class computes it or
        /// checks it against TotalPrice.
        /// </summary>
        public decimal? Tax { get; set; }
        /// <summary>
        /// Not derived from UnitPrice and Tax here, so changing either leaves it untouched. The
        /// stock records use the same nullable type for it, so the value can move across unchanged.
        /// </summary>
        public decimal? TaxUnitPrice { get; set; }
        /// <summary>
        /// 总金额
        /// </summary>
        public decimal TotalPrice { get; set; }
        /// <summary>
        /// 关联的数量（可入库），当前入库数量小于此数量
        /// </summary>
        public int InboundQty { get; set; }
        /// <summary>
        /// 关税
        /// </summary>
        public decimal Tariffs { get; set; }
        /// <summary>
        /// 运费
        /// </summary>
        public decimal Freight { get; set; }
        /// <summary>
        /// 测试费
        /// </summary>
        public decimal TestingFee { get; set; }
        /// <summary>
        /// 加工费
        /// </summary>
        public decimal ProcessCost { get; set; }
        /// <summary>
        /// 其他成本
        /// </summary>
        public decimal OtherCost { get; set; }
        /// <summary>
        /// 订单编号
        /// </summary>
        public Guid? OrderId { get; set; } = Guid.Empty;
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;
        /// <summary>
        /// bom编号
        /// </summary>
        public Guid? BomId { get; set; } = Guid.Empty;
        /// <summary>
        /// 采购员id
        /// </summary>
        public Guid? BuyerId { get; set; } = Guid.Empty;
        /// <summary>
        /// 采购员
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
        /// 更新时间
        /// </summary>
        public DateTime? UpdateTime { get; set; } = DateTime.Now;

        [Chloe.Annotations.NotMapped]
        public List<WarehouseSpotStockData> Lines { get; set; } = new List<WarehouseSpotStockData>();
    }
}
