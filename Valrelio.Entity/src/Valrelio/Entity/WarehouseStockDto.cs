using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// The buyer and creator filters are null by default; InboundTypes has no default.
    /// </summary>
    public class GetStockPageListDto : BaseQuery
    {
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
        /// 入库单号
        /// </summary>
        public string InboundNo { get; set; } = string.Empty;

        /// <summary>
        /// 采购人筛选
        /// </summary>
        public List<Guid?> BuyerIds { get; set; } = null;

        /// <summary>
        /// 库存添加筛选（操作人）
        /// </summary>
        public List<Guid?> CreatorIds { get; set; } = null;

        /// <summary>
        /// 入库类型
        /// </summary>
        public List<int> InboundTypes { get; set; }
    }

    /// <summary>
    /// Starts empty, so a request without ids binds to an empty list.
    /// </summary>
    public class GetStockByBomIdDto
    {
        /// <summary>
        /// 物料id
        /// </summary>
        public List<Guid?> BomIds { get; set; } = new List<Guid?>();
    }

    /// <summary>
    /// Paged spot-stock filter on part number and brand, both empty by default.
    /// </summary>
    public class GetSpotStockPageListDto : BaseQuery
    {
        /// <summary>
        /// 型号
        /// </summary>
        public string PartNo { get; set; } = string.Empty;
        /// <summary>
        /// 品牌
        /// </summary>
        public string MFG { get; set; } = string.Empty;
    }

    /// <summary>
    /// Takes quantities from the listed spot stocks for one purchase stock record.
    /// </summary>
    public class UseSpotStockDto
    {
        /// <summary>
        /// 采购备货BOM表的Id
        /// </summary>
        public Guid? PurchaseStockId { get; set; }

        /// <summary>
        /// Starts empty; each entry names a spot-stock id and a quantity.
        /// </summary>
        public List<SpotStock> SpotStocks { get; set; } = new();
    }

    public class SpotStock
    {
        public Guid? WarehouseSpotStockId { get; set; }

        public int Qty { get; set; }
    }
}
