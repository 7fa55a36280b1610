using System;
using System.Collections.Generic;
using Valrelio.Entity.Enums;

namespace Valrelio.Entity;

/// <summary>
/// Single spot-stock entry, with Type and AfterSalesDetailId on the entry itself.
/// </summary>
public class AddWarehouseSpotStockDto
{
    /// <summary>
    /// 型号
    /// </summary>
    public string PartNo { get; set; } = string.Empty;

    /// <summary>
    /// 品牌
    /// </summary>
    public string MFG { get; set; } = string.Empty;

    /// <summary>
    /// A non-nullable enum, so it takes the enum's zero value when omitted.
    /// </summary>
    public WarehouseInboundTypeEnum Type { get; set; }

    public Guid? AfterSalesDetailId { get; set; }

    /// <summary>
    /// 待出库数量
    /// </summary>
    public int Qty { get; set; }
    /// <summary>
    /// 单价
    /// </summary>
    public decimal? UnitPrice { get; set; }
    /// <summary>
    /// DateCode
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
    /// 质量
    /// </summary>
    public string Quality { get; set; } = string.Empty;

    /// <summary>
    /// 丝印
    /// </summary>
    public string SilkScreen { get; set; } = string.Empty;

    /// <summary>
    /// 原产国
    /// </summary>
    public string Origin { get; set; } = string.Empty;
    /// <summary>
    /// 供应商名称
    /// </summary>
    public string SupplierName { get; set; } = string.Empty;
    /// <summary>
    /// Currency defaults to empty, while the amounts stay null.
    /// </summary>
    public string Currency { get; set; } = string.Empty;
    public decimal? Tax { get; set; }
    /// <summary>
    /// Kept as a separate field from UnitPrice; nothing in this class derives one from the other.
    /// </summary>
    public decimal? TaxUnitPrice { get; set; }
    /// <summary>
    /// 关税
    /// </summary>
    public decimal? Tariffs { get; set; }
    public decimal? Freight { get; set; }

    /// <summary>
    /// 加工费
    /// </summary>
    public decimal? ProcessCost { get; set; }

    /// <summary>
    /// 其他费用
    /// </summary>
    public decimal? OtherCost { get; set; }
}

/// <summary>
/// Batch form: Type and AfterSalesDetailId are given once for all the items in SpotStocks.
/// </summary>
public class AddWarehouseSpotStockListDto
{
    /// <summary>
    /// Starts empty; the items carry no type of their own.
    /// </summary>
    public List<WarehouseSpotStockData> SpotStocks { get; set; } = new();
    public WarehouseInboundTypeEnum Type { get; set; }
    public Guid? AfterSalesDetailId { get; set; }
}

/// <summary>
/// Same fields as AddWarehouseSpotStockDto, minus Type and AfterSalesDetailId.
/// </summary>
public class WarehouseSpotStockData
{
    /// <summary>
    /// 型号
    /// </summary>
    public string PartNo { get; set; } = string.Empty;

    /// <summary>
    /// 品牌
    /// </summary>
    public string MFG { get; set; } = string.Empty;

    /// <summary>
    /// 待出库数量
    /// </summary>
    public int Qty { get; set; }
    /// <summary>
    /// 单价
    /// </summary>
    public decimal? UnitPrice { get; set; }
    /// <summary>
    /// DateCode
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
    /// 质量
    /// </summary>
    public string Quality { get; set; } = string.Empty;

    /// <summary>
    /// 丝印
    /// </summary>
    public string SilkScreen { get; set; } = string.Empty;

    /// <summary>
    /// 原产国
    /// </summary>
    public string Origin { get; set; } = string.Empty;
    /// <summary>
    /// 供应商名称
    /// </summary>
    public string SupplierName { get; set; } = string.Empty;
    public string Currency { get; set; } = string.Empty;
    public decimal? Tax { get; set; }
    public decimal? TaxUnitPrice { get; set; }
    /// <summary>
    /// 关税
    /// </summary>
    public decimal? Tariffs { get; set; }
    public decimal? Freight { get; set; }

    /// <summary>
    /// 加工费
    /// </summary>
    public decimal? ProcessCost { get; set; }

    /// <summary>
    /// 其他费用
    /// </summary>
    public decimal? OtherCost { get; set; }
}

/// <summary>
/// Keyed by Id; it has no Currency field.
/// </summary>
public class UpdateWarehouseSpotStockDto
{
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
    /// 待出库数量
    /// </summary>
    public int Qty { get; set; }
    /// <summary>
    /// 单价
    /// </summary>
    public decimal? UnitPrice { get; set; }
    /// <summary>
    /// DateCode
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
    /// 质量
    /// </summary>
    public string Quality { get; set; } = string.Empty;

    /// <summary>
    /// 丝印
    /// </summary>
    public string SilkScreen { get; set; } = string.Empty;

    /// <summary>
    /// 原产国
    /// </summary>
    public string Origin { get; set; } = string.Empty;
    /// <summary>
    /// 供应商名称
    /// </summary>
    public string SupplierName { get; set; } = string.Empty;
    public decimal? Tax { get; set; }
    public decimal? TaxUnitPrice { get; set; }
    /// <summary>
    /// 关税
    /// </summary>
    public decimal? Tariffs { get; set; }
    public decimal? Freight { get; set; }

    /// <summary>
    /// 加工费
    /// </summary>
    public decimal? ProcessCost { get; set; }

    /// <summary>
    /// 其他费用
    /// </summary>
    public decimal? OtherCost { get; set; }
}
