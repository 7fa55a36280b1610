using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// Starts empty; each entry pairs a material and a stock record with a quantity.
    /// </summary>
    public class AddWarehouseOutboundDto
    {
        /// <summary>
        /// 出库数据模型
        /// </summary>
        public List<OutboundModel> Outbounds { get; set; } = new();
    }

    /// <summary>
    /// 出库数据模型
    /// </summary>
    public class OutboundModel
    {
        /// <summary>
        /// 物料ID
        /// </summary>
        public Guid? BomId { get; set; }
        /// <summary>
        /// 库存ID
        /// </summary>
        public Guid? WarehouseStockId { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int Qty { get; set; } = 0;
    }

    /// <summary>
    /// The user filter lists are null by default, not empty lists.
    /// </summary>
    public class GetOutboundPageListDto : BaseQuery
    {
        /// <summary>
        /// 编号
        /// </summary>
        public string No { get; set; } = string.Empty;
        /// <summary>
        /// 客户编号
        /// </summary>
        public string CustomerName { get; set; } = string.Empty;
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
        /// 出库人筛选
        /// </summary>
        public List<Guid?> OutboundUserIds { get; set; } = null;

        /// <summary>
        /// 销售筛选
        /// </summary>
        public List<Guid?> SalesIds { get; set; } = null;
    }
}
