using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// 退供单
    /// </summary>
    public class ReturnSupplier
    {
        /// <summary>
        /// Id
        /// </summary>
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public Guid Id { get; set; }
        /// <summary>
        /// 暂存库存ID
        /// </summary>
        public Guid WarehouseSpotStockId { get; set; }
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
        /// 数量
        /// </summary>        
        public int Qty { get; set; }
        /// <summary>
        /// 单价
        /// </summary>
        public decimal UnitPrice { get; set; } = 0;
        /// <summary>
        /// 金额
        /// </summary>        
        public decimal Amount { get; set; } = 0;
        /// <summary>
        /// 已退数量
        /// </summary>
        public int ReturnQty { get; set; } = 0;
        /// <summary>
        /// 退供应商金额
        /// </summary>
        public decimal ReturnAmount { get; set; } = 0;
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
        /// 备注
        /// </summary>
        public string Remark { get; set; } = string.Empty;
        /// <summary>
        /// 销售员id
        /// </summary>
        public Guid? BuyerId { get; set; } = Guid.Empty;
        /// <summary>
        /// 销售员
        /// </summary>
        public string BuyerName { get; set; } = string.Empty;
        /// <summary>
        /// 创建人id
        /// </summary>
        public Guid? CreatorId { get; set; } = Guid.Empty;
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreatorName { get; set; } = string.Empty;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;

        /// <summary>
        /// 明细
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public List<ReturnSupplierDetail> Details { get; set; } = new List<ReturnSupplierDetail>();
    }
}
