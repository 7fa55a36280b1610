using System;

namespace Valrelio.Entity;

/// <summary>
/// Return quantity is taken against one spot-stock record.
/// </summary>
public class AddReturnSupplierDto
{
    /// <summary>
    /// 备货表的Id
    /// </summary>
    public Guid? WarehouseSpotStockId { get; set; }

    /// <summary>
    /// 退供应商数量
    /// </summary>
    public int ReturnQty { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    public string Remark { get; set; } = string.Empty;
}

/// <summary>
/// ReturnQty is nullable here, unlike in the add form, so it can be omitted.
/// </summary>
public class UpdateReturnSupplierDto
{
    public Guid? Id { get; set; }

    /// <summary>
    /// 供应商名称
    /// </summary>
    public string SupplierName { get; set; } = string.Empty;

    /// <summary>
    /// 退供应商数量
    /// </summary>
    public int? ReturnQty { get; set; }
}

/// <summary>
/// Both filters are nullable strings; SupplierName starts empty and LotNo starts null.
/// </summary>
public class GetReturnSupplierPageDto : BaseQuery
{
    /// <summary>
    /// 批次号
    /// </summary>
    public string? LotNo { get; set; }

    /// <summary>
    /// 备货人筛选
    /// </summary>
    public string? SupplierName { get; set; } = string.Empty;
}
