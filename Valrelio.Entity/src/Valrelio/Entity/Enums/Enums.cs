/*
 * Enums that the Valrelio.Entity.Enums files import: business log kinds and the warehouse inbound
 * kinds and states.
 */
namespace Valrelio.Entity.Enums
{
    public enum BusinessOperationLogEnum
    {
        None = 0,

        RFQLog = 1,

        SalesOrderLog = 2
    }

    /// <summary>
    /// 入库类型
    /// </summary>
    public enum WarehouseInboundTypeEnum
    {
        NONE = 0,

        PurchaseInbound = 1,

        /// <summary>
        /// 销售退货入库
        /// </summary>
        SALES_RETURN = 2,

        NormalSalesReturn = 3,

        SPOT_REUSED = 4
    }

    /// <summary>
    /// 入库单状态
    /// </summary>
    public enum WarehouseInboundStateEnum
    {
        Shipped = 0,

        已入库 = 1
    }

    public enum PurchaseOrderBomInboundStateEnum
    {
        Partial = 1,

        Full = 2
    }

    public enum OrderBelongEnum
    {
        Seller = 1
    }
}
