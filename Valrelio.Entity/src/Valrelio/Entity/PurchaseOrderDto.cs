using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    #region 新增

    /// <summary>
    /// 新增采购单参数类
    /// </summary>
    public class AddPurchaseOrderDto
    {
        /// <summary>
        /// 供应商信息
        /// </summary>
        public UpdateSupplierDto Supplier { get; set; }

        /// <summary>
        /// 供应商联系人信息
        /// </summary>
        public UpdateSupplierContactDto SupplierContact { get; set; }

        /// <summary>
        /// 结算方式
        /// </summary>
        public int? SettlementMethod { get; set; } = PurchaseOrderSettlementMethodEnum.None.ToInt();

        /// <summary>
        /// 税点
        /// </summary>
        public decimal? Tax { get; set; } = null;

        /// <summary>
        /// 运输方式
        /// </summary>
        public int? FreightMethod { get; set; } = PurchaseOrderFreightMethodEnum.None.ToInt();

        /// <summary>
        /// 交货方式
        /// </summary>
        public int? DeliveryMethod { get; set; } = PurchaseOrderDeliveryMethodEnum.None.ToInt();

        /// <summary>
        /// 币种
        /// </summary>
        public string Currency { get; set; } = null;

        /// <summary>
        /// 汇率
        /// </summary>
        public decimal? ExchangeRate { get; set; } = null;

        /// <summary>
        /// 运费
        /// </summary>
        public decimal? Freight { get; set; } = null;

        /// <summary>
        /// 增值税
        /// </summary>
        public List<UpdatePurchaseOrderFeesDto> PurchaseOrderFees { get; set; } = new List<UpdatePurchaseOrderFeesDto>();

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; } = string.Empty;

        /// <summary>
        /// 采购单明细
        /// </summary>
        public List<AddPurchaseOrderBomDto> PurchaseOrderBoms = new List<AddPurchaseOrderBomDto>();
    }

    /// <summary>
    /// 新增采购明细BOM参数类
    /// </summary>
    public class AddPurchaseOrderBomDto
    {
        /// <summary>
        /// 采购单Id
        /// </summary>
        public Guid? PurchasePendingId { get; set; } = null;

        /// <summary>
        /// 销售单Id
        /// </summary>
        public Guid? SalesOrderId { get; set; } = null;

        /// <summary>
        /// 销售单BomId
        /// </summary>
        public Guid? SalesOrderBomId { get; set; } = null;

        /// <summary>
        /// 销售单编号
        /// </summary>
        public string SalesOrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 型号
        /// </summary>
        public string PartNo { get; set; } = string.Empty;

        /// <summary>
        /// 品牌
        /// </summary>
        public string MFG { get; set; } = string.Empty;

        /// <summary>
        /// 分摊费用
        /// </summary>
        public decimal? CostSharing { get; set; } = null;

        /// <summary>
        /// 数量
        /// </summary>
        public int Qty { get; set; } = 0;

        /// <summary>
        /// 批号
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
        /// 交期
        /// </summary>
        public string LeadTime { get; set; } = string.Empty;

        /// <summary>
        /// 成色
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
        /// 单价
        /// </summary>
        public decimal? UnitPrice { get; set; } = 0;

        /// <summary>
        /// 金额
        /// </summary>
        public decimal? Amount { get; set; } = 0;

        /// <summary>
        /// 不含税单价
        /// </summary>
        public decimal? UntaxUnitPrice { get; set; } = 0;

        /// <summary>
        /// 含税单价
        /// </summary>
        public decimal? TaxUnitPrice { get; set; } = 0;

        /// <summary>
        /// 不含税金额
        /// </summary>
        public decimal? UntaxAmount { get; set; } = 0;

        /// <summary>
        /// 税额
        /// </summary>
        public decimal? TaxAmount { get; set; } = 0;

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; } = string.Empty;
    }

    #endregion

    #region 编辑

    /// <summary>
    /// 编辑采购单参数类
    /// </summary>
    public class UpdatePurchaseOrderDto
    {
        /// <summary>
        /// 采购单Id
        /// </summary>
        public Guid? Id { get; set; }

        /// <summary>
        /// 采购单编号
        /// </summary>
        public string No { get; set; } = string.Empty;

        /// <summary>
        /// 供应商信息
        /// </summary>
        public UpdateSupplierDto Supplier { get; set; }

        /// <summary>
        /// 供应商联系人信息
        /// </summary>
        public UpdateSupplierContactDto SupplierContact { get; set; }

        /// <summary>
        /// 结算方式
        /// </summary>
        public int? SettlementMethod { get; set; } = PurchaseOrderSettlementMethodEnum.None.ToInt();

        /// <summary>
        /// 税点
        /// </summary>
        public decimal? Tax { get; set; } = null;

        /// <summary>
        /// 运输方式
        /// </summary>
        public int? FreightMethod { get; set; } = PurchaseOrderFreightMethodEnum.None.ToInt();

        /// <summary>
        /// 交货方式
        /// </summary>
        public int? DeliveryMethod { get; set; } = PurchaseOrderDeliveryMethodEnum.None.ToInt();

        /// <summary>
        /// 币种
        /// </summary>
        public string Currency { get; set; } = null;

        /// <summary>
        /// 汇率
        /// </summary>
        public decimal? ExchangeRate { get; set; } = null;

        /// <summary>
        /// 运费
        /// </summary>
        public decimal? Freight { get; set; } = null;

        /// <summary>
        /// 增值税
        /// </summary>
        public List<UpdatePurchaseOrderFeesDto> PurchaseOrderFees { get; set; } = new List<UpdatePurchaseOrderFeesDto>();

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; } = string.Empty;

        /// <summary>
        /// 采购单明细
        /// </summary>
        public List<UpdatePurchaseOrderBom> PurchaseOrderBoms = new List<UpdatePurchaseOrderBom>();
    }

    /// <summary>
    /// 编辑采购明细BOM参数类
    /// </summary>
    public class UpdatePurchaseOrderBom
    {
        /// <summary>
        /// 采购单明细Id
        /// </summary>
        public Guid? Id { get; set; }

        /// <summary>
        /// 型号
        /// </summary>
        public string PartNo { get; set; } = string.Empty;

        /// <summary>
        /// 品牌
        /// </summary>
        public string MFG { get; set; } = string.Empty;

        /// <summary>
        /// 分摊费用
        /// </summary>
        public decimal? CostSharing { get; set; } = null;

        /// <summary>
        /// 数量
        /// </summary>
        public int Qty { get; set; } = 0;

        /// <summary>
        /// 批号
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
        /// 交期
        /// </summary>
        public string LeadTime { get; set; } = string.Empty;

        /// <summary>
        /// 成色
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
        /// 金额
        /// </summary>
        public decimal? Amount { get; set; } = 0;

        /// <summary>
        /// 单价
        /// </summary>
        public decimal? UnitPrice { get; set; } = 0;

        /// <summary>
        /// 不含税单价
        /// </summary>
        public decimal? UntaxUnitPrice { get; set; } = 0;

        /// <summary>
        /// 含税单价
        /// </summary>
        public decimal? TaxUnitPrice { get; set; } = 0;

        /// <summary>
        /// 不含税金额
        /// </summary>
        public decimal? UntaxAmount { get; set; } = 0;

        /// <summary>
        /// 税额
        /// </summary>
        public decimal? TaxAmount { get; set; } = 0;

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; } = string.Empty;
    }

    #endregion

    #region 查询

    /// <summary>
    /// 采购单分页查询参数
    /// </summary>
    public class GetPurchaseOrderPageDto : PageParam
    {
        /// <summary>
        /// 采购单编号
        /// </summary>
        public string PurchaseOrderNo { get; set; }

        /// <summary>
        /// 销售单编号
        /// </summary>
        public string SalesOrderNo { get; set; }

        /// <summary>
        /// 供应商名称
        /// </summary>
        public string SupplierName { get; set; }

        /// <summary>
        /// 结算方式
        /// </summary>
        public int? SettlementMethod { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// 型号
        /// </summary>
        public string PartNo { get; set; }

        /// <summary>
        /// 需求采购员
        /// </summary>
        public Guid? BuyerId { get; set; }
    }

    /// <summary>
    /// 采购待办分页查询参数
    /// </summary>
    public class GetPurchasePendingPageDto : PageParam
    {
        /// <summary>
        /// 采购单编号
        /// </summary>
        public string PurchaseOrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 销售单编号
        /// </summary>
        public string SalesOrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 供应商名称
        /// </summary>
        public string SupplierName { get; set; } = string.Empty;

        /// <summary>
        /// 型号
        /// </summary>
        public string PartNo { get; set; } = string.Empty;

        /// <summary>
        /// 状态
        /// </summary>
        public List<int?> State { get; set; } = new List<int?>();

        /// <summary>
        /// 业务员ID
        /// </summary>
        public List<Guid?> SalesIds { get; set; } = new List<Guid?>();

        /// <summary>
        /// 采购员ID
        /// </summary>
        public List<Guid?> BuyerIds { get; set; } = new List<Guid?>();

        public List<int> BomState { get; set; }
    }

    /// <summary>
    /// 采购单附加费用表参数类
    /// </summary>
    public class UpdatePurchaseOrderFeesDto
    {
        /// <summary>
        /// Id
        /// </summary>
        public Guid? Id { get; set; } = null;

        /// <summary>
        /// 费用类型
        /// </summary>
        public string Type { get; set; } = string.Empty;

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// 金额
        /// </summary>
        public decimal? Amount { get; set; } = null;

        /// <summary>
        /// 税点
        /// </summary>
        public decimal? Tax { get; set; } = null;

        /// <summary>
        /// 税额
        /// </summary>
        public decimal? TaxAmount { get; set; } = null;

        /// <summary>
        /// 不含税金额
        /// </summary>
        public decimal? UntaxAmount { get; set; } = null;

        /// <summary>
        /// 币种
        /// </summary>
        public string Currency { get; set; } = null;

        /// <summary>
        /// 汇率
        /// </summary>
        public decimal? ExchangeRate { get; set; } = null;

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; } = null;
    }

    /// <summary>
    /// 采购收货分页查询参数
    /// </summary>
    public class GetPurchasePendingReceiptPageDto : PageParam
    {
        /// <summary>
        /// 采购单编号
        /// </summary>
        public string PurchaseOrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 销售单编号
        /// </summary>
        public string SalesOrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 供应商名称
        /// </summary>
        public string SupplierName { get; set; } = string.Empty;

        /// <summary>
        /// 结算方式
        /// </summary>
        public int? SettlementMethod { get; set; } = null;

        /// <summary>
        /// 入库状态
        /// </summary>
        public List<int?> InboundState { get; set; } = new List<int?>();

        /// <summary>
        /// 币种
        /// </summary>
        public string Currency { get; set; } = string.Empty;

        /// <summary>
        /// 型号
        /// </summary>
        public string PartNo { get; set; } = string.Empty;

        /// <summary>
        /// 采购员ID
        /// </summary>
        public List<Guid?> BuyerIds { get; set; } = new List<Guid?>();
    }
    #endregion
}
