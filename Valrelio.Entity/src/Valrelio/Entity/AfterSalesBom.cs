using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// 售后单
    /// </summary>
    public class AfterSalesBom
    {
        /// <summary>
        /// Id
        /// </summary>
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public Guid Id { get; set; } = Guid.Empty;
        /// <summary>
        /// 售后单ID
        /// </summary>
        public Guid AfterSalesId { get; set; }
        /// <summary>
        /// 订单ID
        /// </summary>
        public Guid OrderId { get; set; }
        /// <summary>
        /// bomID
        /// </summary>
        public Guid BomId { get; set; }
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
        /// 关联已退货数量（入库和调拨）
        /// </summary>
        public int ReturnQty { get; set; }
        /// <summary>
        /// 退货金额
        /// </summary>
        public decimal ReturnAmount { get; set; }

        /// <summary>
        /// 明细
        /// </summary>
        public List<AfterSalesDetail> Details { get; set; } = new List<AfterSalesDetail>();
    }
}
