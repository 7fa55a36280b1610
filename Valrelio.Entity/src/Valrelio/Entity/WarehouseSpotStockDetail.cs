using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 暂存库存明细
    /// </summary>
    public class WarehouseSpotStockDetail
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
        /// 售后bomid
        /// </summary>
        public Guid? AfterSalesBomId { get; set; } = Guid.Empty;
        /// <summary>
        /// 售后明细ID
        /// </summary>
        public Guid? AfterSalesDetailId { get; set; } = Guid.Empty;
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
    }
}
