using System;
using System.Collections.Generic;

namespace Valrelio.Entity;

/// <summary>
/// Boms starts empty; each entry points to an outbound record and a return quantity.
/// </summary>
public class AddAfterSalesDto
{
    /// <summary>
    /// 售后类型
    /// </summary>
    public AfterSalesTypeEnum? Type { get; set; }

    /// <summary>
    /// 出库数据信息
    /// </summary>
    public List<AfterSalesBomModel> Boms { get; set; } = new();

    /// <summary>
    /// 订单Id
    /// </summary>
    public Guid? OrderId { get; set; }

    /// <summary>
    /// 费用归属（客户责任 / 供应商责任）
    /// </summary>
    public string Responsibility { get; set; } = string.Empty;

    /// <summary>
    /// 运费
    /// </summary>
    public decimal? Freight { get; set; }

    /// <summary>
    /// 测试费
    /// </summary>
    public decimal? TestingFee { get; set; }

    /// <summary>
    /// 金额
    /// </summary>
    public decimal? Amount { get; set; }

    /// <summary>
    /// 手续费
    /// </summary>
    public decimal? HandlingFee { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    public string Remark { get; set; } = string.Empty;
}

/// <summary>
/// Has no Boms and no OrderId, so only the header fields are updated through it.
/// </summary>
public class UpdateAfterSalesDto
{
    /// <summary>
    /// 售后Id
    /// </summary>
    public Guid? Id { get; set; }

    /// <summary>
    /// 售后类型
    /// </summary>
    public AfterSalesTypeEnum? Type { get; set; }

    /// <summary>
    /// 费用归属（客户责任 / 供应商责任）
    /// </summary>
    public string Responsibility { get; set; } = string.Empty;

    /// <summary>
    /// 运费
    /// </summary>
    public decimal? Freight { get; set; }

    /// <summary>
    /// 测试费
    /// </summary>
    public decimal? TestingFee { get; set; }

    /// <summary>
    /// 金额
    /// </summary>
    public decimal? Amount { get; set; }

    /// <summary>
    /// 手续费
    /// </summary>
    public decimal? HandlingFee { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    public string Remark { get; set; } = string.Empty;

    public int? RefundReasonId { get; set; }
    public decimal? DeductionAmount { get; set; }
}

/// <summary>
/// ReturnQty defaults to 0 when omitted.
/// </summary>
public class AfterSalesBomModel
{
    /// <summary>
    /// 物料Id
    /// </summary>
    public Guid? BomId { get; set; }

    /// <summary>
    /// 出库管理的Id
    /// </summary>
    public Guid? OutboundBomId { get; set; }
    /// <summary>
    /// 退回数量
    /// </summary>
    public int ReturnQty { get; set; } = 0;
}

/// <summary>
/// Same as AfterSalesBomModel without BomId.
/// </summary>
public class OutboundDataModel
{
    /// <summary>
    /// 出库管理的Id
    /// </summary>
    public Guid? OutboundBomId { get; set; }
    /// <summary>
    /// 退回数量
    /// </summary>
    public int ReturnQty { get; set; } = 0;
}

/// <summary>
/// The state and type lists default to null, while SalesIds defaults to an empty list.
/// </summary>
public class GetAfterSalesPageListDto : BaseQuery
{
    /// <summary>
    /// 售后单号
    /// </summary>
    public string No { get; set; } = string.Empty;

    /// <summary>
    /// 状态筛选
    /// </summary>
    public List<int?> StateList { get; set; } = null;

    /// <summary>
    /// 售后类型筛选
    /// </summary>
    public List<int?> TypeList { get; set; } = null;

    /// <summary>
    /// 客户公司名称
    /// </summary>
    public string CompanyName { get; set; } = string.Empty;

    /// <summary>
    /// 费用归属
    /// </summary>
    public string Responsibility{ get; set; } = string.Empty;

    /// <summary>
    /// 订单编号
    /// </summary>
    public string OrderNo { get; set; } = string.Empty;

    /// <summary>
    /// 销售筛选
    /// </summary>
    public List<Guid?> SalesIds { get; set; } = new();

    public List<int?> RefundReasonIds { get; set; }
}
