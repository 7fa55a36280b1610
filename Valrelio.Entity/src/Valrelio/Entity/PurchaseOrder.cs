using TALVARIO.Util;
using System;
using System.Collections.Generic;
using Chloe.Annotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// 采购合同
    /// </summary>
    public class PurchaseOrder
    {
        /// <summary>
        /// 合同Id
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid? Id { get; set; }

        /// <summary>
        /// 合同编号
        /// </summary>
        public string No { get; set; } = string.Empty;

        /// <summary>
        /// 状态(1:待审核,2:已撤回,3:已驳回,4:已通过,5:已退回)
        /// </summary>
        public int State { get; set; } = PurchaseOrderStateEnum.PendingReview.ToInt();

        /// <summary>
        /// 付款状态(1:待付款,2:已付款) 预留
        /// </summary>
        public int PaymentState { get; set; } = PurchaseOrderPaymentStatusEnum.Pending.ToInt();

        /// <summary>
        /// 到货情况(1:待到货,2:已到货) 预留
        /// </summary>
        public int ReceivedState { get; set; } = PurchaseOrderReceivedStatusEnum.Pending.ToInt();

        /// <summary>
        /// 供应商Id
        /// </summary>
        public Guid? SupplierId { get; set; }

        /// <summary>
        /// 供应商名
        /// </summary>
        public string SupplierName { get; set; } = string.Empty;

        /// <summary>
        /// 供应商联系人Id
        /// </summary>
        public Guid? SupplierContactId { get; set; }

        /// <summary>
        /// 供应商联系人名
        /// </summary>
        public string SupplierContactName { get; set; } = string.Empty;

        /// <summary>
        /// 结算方式(1:现金,2:EEorder,3:EEorder+Buffer)
        /// </summary>
        public int SettlementMethod { get; set; } = PurchaseOrderSettlementMethodEnum.None.ToInt();

        /// <summary>
        /// 运费方式(1:比例,2:固定值)
        /// </summary>
        public int FreightMethod { get; set; } = PurchaseOrderFreightMethodEnum.None.ToInt();

        /// <summary>
        /// 交货方式(1:自提,2:物流)
        /// </summary>
        public int DeliveryMethod { get; set; } = PurchaseOrderDeliveryMethodEnum.None.ToInt();

        /// <summary>
        /// 税率
        /// </summary>
        public decimal Tax { get; set; } = 0;

        /// <summary>
        /// 币种
        /// </summary>
        public string? Currency { get; set; }

        /// <summary>
        /// 汇率
        /// </summary>
        public decimal? ExchangeRate { get; set; }

        /// <summary>
        /// 商品汇总金额
        /// </summary>
        public decimal GoodsAmount { get; set; } = 0;

        /// <summary>
        /// 运费
        /// </summary>
        public decimal Freight { get; set; } = 0;

        /// <summary>
        /// 总金额
        /// </summary>
        public decimal TotalAmount { get; set; } = 0;

        /// <summary>
        /// 采购负责人Id
        /// </summary>
        public Guid? BuyerId { get; set; }

        /// <summary>
        /// 采购负责人名
        /// </summary>
        public string BuyerName { get; set; } = string.Empty;

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; } = string.Empty;

        /// <summary>
        /// 创建人Id
        /// </summary>
        public Guid? CreatorId { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? UpdateTime { get; set; }

        /// <summary>
        /// 供应商
        /// </summary>
        [NotMapped]
        public Supplier Supplier { get; set; } = new Supplier();

        /// <summary>
        /// 供应商联系人
        /// </summary>
        [NotMapped]
        public SupplierContact SupplierContact { get; set; } = new SupplierContact();

        /// <summary>
        /// 采购待定清单集合
        /// </summary>
        [NotMapped]
        public List<PurchasePending> PurchasePendingBoms { get; set; } = new List<PurchasePending>();

        /// <summary>
        /// 采购合同清单集合
        /// </summary>
        [NotMapped]
        public List<PurchaseOrderBom> PurchaseOrderBoms { get; set; } = new List<PurchaseOrderBom>();

        /// <summary>
        /// 采购合同费用集合
        /// </summary>
        [NotMapped]
        public List<PurchaseOrderFees> PurchaseOrderFees { get; set; } = new List<PurchaseOrderFees>();
    }

    /// <summary>
    /// 采购合同清单
    /// </summary>
    public class PurchaseOrderBom
    {
        /// <summary>
        /// 采购合同清单型号Id
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid? Id { get; set; }

        /// <summary>
        /// 采购待定清单型号Id
        /// </summary>
        public Guid? PurchasePendingId { get; set; }

        /// <summary>
        /// 采购合同Id
        /// </summary>
        public Guid? PurchaseOrderId { get; set; }

        /// <summary>
        /// 采购合同编号
        /// </summary>
        public string PurchaseOrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 供应商Id
        /// </summary>
        public Guid? SupplierId { get; set; }

        /// <summary>
        /// 供应商名
        /// </summary>
        public string SupplierName { get; set; } = string.Empty;

        /// <summary>
        /// 销售订单Id
        /// </summary>
        public Guid? SalesOrderId { get; set; }

        /// <summary>
        /// 销售订单编号
        /// </summary>
        public string SalesOrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 销售订单清单型号Id
        /// </summary>
        public Guid? SalesOrderBomId { get; set; }

        /// <summary>
        /// 型号
        /// </summary>
        public string PartNo { get; set; } = string.Empty;

        /// <summary>
        /// 品牌
        /// </summary>
        public string MFG { get; set; } = string.Empty;

        /// <summary>
        /// DateCode
        /// </summary>
        public string DateCode { get; set; } = string.Empty;

        /// <summary>
        /// 封装
        /// </summary>
        public string Package { get; set; } = string.Empty;

        /// <summary>
        /// Packing
        /// </summary>
        public string Packing { get; set; } = string.Empty;

        /// <summary>
        /// 货期
        /// </summary>
        public string LeadTime { get; set; } = string.Empty;

        /// <summary>
        /// 品质
        /// </summary>
        public string Quality { get; set; } = string.Empty;

        /// <summary>
        /// 产地
        /// </summary>
        public string Origin { get; set; } = string.Empty;

        /// <summary>
        /// 丝印
        /// </summary>
        public string SilkScreen { get; set; } = string.Empty;

        /// <summary>
        /// ESD
        /// </summary>
        public decimal? CostSharing { get; set; } = 0;

        /// <summary>
        /// 数量
        /// </summary>
        public int Qty { get; set; }

        /// <summary>
        /// 已采购数量
        /// </summary>
        public int PurchaseQty { get; set; } = 0;

        /// <summary>
        /// 已入库数量
        /// </summary>
        public int InboundQty { get; set; } = 0;

        /// <summary>
        /// 入库状态(1:未入库,2:已入库)
        /// </summary>
        public int InboundState { get; set; } = 1;

        /// <summary>
        /// 币种
        /// </summary>
        public string? Currency { get; set; }

        /// <summary>
        /// 汇率
        /// </summary>
        public decimal? ExchangeRate { get; set; }

        /// <summary>
        /// 单价
        /// </summary>
        public decimal? UnitPrice { get; set; } = 0;

        /// <summary>
        /// 税率
        /// </summary>
        public decimal Tax { get; set; } = 0;

        /// <summary>
        /// 未含税单价
        /// </summary>
        public decimal? UntaxUnitPrice { get; set; } = 0;

        /// <summary>
        /// 含税单价
        /// </summary>
        public decimal? TaxUnitPrice { get; set; } = 0;

        /// <summary>
        /// 税额
        /// </summary>
        public decimal? TaxAmount { get; set; } = 0;

        /// <summary>
        /// 金额
        /// </summary>
        public decimal? Amount { get; set; } = 0;

        /// <summary>
        /// 未含税金额 
        /// </summary>
        public decimal? UntaxAmount { get; set; } = 0;

        /// <summary>
        /// 采购负责人Id
        /// </summary>
        public Guid? BuyerId { get; set; }

        /// <summary>
        /// 采购负责人名
        /// </summary>
        public string BuyerName { get; set; } = string.Empty;

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; } = string.Empty;

        /// <summary>
        /// 创建人Id
        /// </summary>
        public Guid? CreatorId { get; set; }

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
