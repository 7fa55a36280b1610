using Valrelio.Entity.Enums;

namespace Valrelio.Entity;

public class AddWarehouseInboundDto
{
    /// <summary>
    /// A non-nullable enum that defaults to purchase inbound when the field is omitted.
    /// </summary>
    public WarehouseInboundTypeEnum Type { get; set; } = WarehouseInboundTypeEnum.PurchaseInbound;

    /// <summary>
    /// 都能获取到ID就行
    /// </summary>
    public Guid? Id { get; set; }

    /// <summary>
    /// 入库数量
    /// </summary>
    public int InboundQty { get; set; }

    /// <summary>
    /// DateCode
    /// </summary>
    public string DateCode { get; set; } = string.Empty;

    /// <summary>
    /// 质量
    /// </summary>
    public string Quality { get; set; } = string.Empty;

    /// <summary>
    /// 丝印
    /// </summary>
    public string SilkScreen { get; set; } = string.Empty;

    /// <summary>
    /// 封装
    /// </summary>
    public string Package { get; set; } = string.Empty;

    /// <summary>
    /// 包装
    /// </summary>
    public string Packing { get; set; } = string.Empty;

    /// <summary>
    /// 原产地
    /// </summary>
    public string Origin { get; set; } = string.Empty;
}

public class AddInboundDto
{
    /// <summary>
    /// Nullable here, unlike in AddWarehouseInboundDto, so an explicit null can override the
    /// purchase-inbound default.
    /// </summary>
    public WarehouseInboundTypeEnum? Type { get; set; } = WarehouseInboundTypeEnum.PurchaseInbound;

    /// <summary>
    /// 物料BOM表的Id
    /// </summary>
    public Guid? SourceId { get; set; }

    /// <summary>
    /// Part number and brand are sent directly, unlike AddWarehouseInboundDto, which carries only
    /// an Id.
    /// </summary>
    public string PartNo { get; set; } = string.Empty;

    public string MFG { get; set; } = string.Empty;

    /// <summary>
    /// 入库数量
    /// </summary>
    public int InboundQty { get; set; }

    /// <summary>
    /// DateCode
    /// </summary>
    public string DateCode { get; set; } = string.Empty;

    /// <summary>
    /// 单价
    /// </summary>
    public decimal? UnitPrice { get; set; }

    /// <summary>
    /// 税率
    /// </summary>
    public decimal? Tax { get; set; }

    /// <summary>
    /// 币种
    /// </summary>
    public string Currency { get; set; }

    /// <summary>
    /// 关税
    /// </summary>
    public decimal? Tariffs { get; set; }

    /// <summary>
    /// 运费
    /// </summary>
    public decimal? Freight { get; set; }

    /// <summary>
    /// 测试费
    /// </summary>
    public decimal TestingFee { get; set; }

    /// <summary>
    /// 加工费
    /// </summary>
    public decimal? ProcessCost { get; set; }

    /// <summary>
    /// 包装费
    /// </summary>
    public decimal? PackageCost { get; set; }

    /// <summary>
    /// 其他费用
    /// </summary>
    public decimal? OtherCost { get; set; }

    /// <summary>
    /// 质量
    /// </summary>
    public string Quality { get; set; } = string.Empty;

    /// <summary>
    /// 丝印
    /// </summary>
    public string SilkScreen { get; set; } = string.Empty;

    /// <summary>
    /// 封装
    /// </summary>
    public string Package { get; set; } = string.Empty;

    /// <summary>
    /// 包装
    /// </summary>
    public string Packing { get; set; } = string.Empty;

    /// <summary>
    /// 原产地
    /// </summary>
    public string Origin { get; set; } = string.Empty;

    /// <summary>
    /// 供应商名称
    /// </summary>
    public string SupplierName { get; set; } = string.Empty;

}

/// <summary>
/// Mirrors AddInboundDto field for field but is keyed by Id instead of SourceId.
/// </summary>
public class UpdateInboundDto
{
    public WarehouseInboundTypeEnum? Type { get; set; } = WarehouseInboundTypeEnum.PurchaseInbound;

    public Guid? Id { get; set; }

    public string PartNo { get; set; } = string.Empty;

    public string MFG { get; set; } = string.Empty;

    /// <summary>
    /// 入库数量
    /// </summary>
    public int InboundQty { get; set; }

    /// <summary>
    /// DateCode
    /// </summary>
    public string DateCode { get; set; } = string.Empty;

    /// <summary>
    /// 单价
    /// </summary>
    public decimal? UnitPrice { get; set; }

    /// <summary>
    /// 税率
    /// </summary>
    public decimal? Tax { get; set; }

    /// <summary>
    /// 币种
    /// </summary>
    public string Currency { get; set; }

    /// <summary>
    /// 关税
    /// </summary>
    public decimal? Tariffs { get; set; }

    /// <summary>
    /// 运费
    /// </summary>
    public decimal? Freight { get; set; }

    /// <summary>
    /// 测试费
    /// </summary>
    public decimal TestingFee { get; set; }

    /// <summary>
    /// 加工费
    /// </summary>
    public decimal? ProcessCost { get; set; }

    /// <summary>
    /// 包装费
    /// </summary>
    public decimal? PackageCost { get; set; }

    /// <summary>
    /// 其他费用
    /// </summary>
    public decimal? OtherCost { get; set; }

    /// <summary>
    /// 质量
    /// </summary>
    public string Quality { get; set; } = string.Empty;

    /// <summary>
    /// 丝印
    /// </summary>
    public string SilkScreen { get; set; } = string.Empty;

    /// <summary>
    /// 封装
    /// </summary>
    public string Package { get; set; } = string.Empty;

    /// <summary>
    /// 包装
    /// </summary>
    public string Packing { get; set; } = string.Empty;

    /// <summary>
    /// 原产地
    /// </summary>
    public string Origin { get; set; } = string.Empty;

    /// <summary>
    /// 供应商名称
    /// </summary>
    public string SupplierName { get; set; } = string.Empty;

}

/// <summary>
/// Text filters default to empty strings; the list filters start as null rather than empty.
/// </summary>
public class GetInboundPageListDto : BaseQuery
{
    /// <summary>
    /// 入库单号
    /// </summary>
    public string No { get; set; } = string.Empty;

    /// <summary>
    /// 批次号
    /// </summary>
    public string LotNo { get; set; } = string.Empty;

    /// <summary>
    /// BomId
    /// </summary>
    public Guid? BomId { get; set; }

    /// <summary>
    /// 型号
    /// </summary>
    public string PartNo { get; set; } = string.Empty;

    /// <summary>
    /// 品牌
    /// </summary>
    public string MFG { get; set; } = string.Empty;

    /// <summary>
    /// 采购订单号
    /// </summary>
    public string OrderNo { get; set; } = string.Empty;

    /// <summary>
    /// 采购人筛选
    /// </summary>
    public List<Guid?> BuyerIds { get; set; }

    /// <summary>
    /// 库存添加筛选（操作人）
    /// </summary>
    public List<Guid?> InboundUserIds { get; set; } = null;

    /// <summary>
    /// 入库类型
    /// </summary>
    public List<int> InboundTypes { get; set; }

}
