using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// 销售详情报表分页查询参数
    /// </summary>
    public class SalesDetailReportDto : BaseQuery
    {
        /// <summary>
        /// 销售订单编号
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 客户名称
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>
        /// 国家/地区
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// 销售Id集合
        /// </summary>
        public List<Guid?> SalesIds { get; set; }

        /// <summary>
        /// 型号
        /// </summary>
        public string PartNo { get; set; }


        /// <summary>
        /// 币种
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// 付款方式
        /// </summary>
        public string PaymentMethod { get; set; }

        /// <summary>
        /// 物流方式
        /// </summary>
        public string ShipmentMethod { get; set; }

        /// <summary>
        /// 快递账号
        /// </summary>
        public string ExpressAccount { get; set; }

        /// <summary>
        /// 快递单号
        /// </summary>
        public string TrackingNo { get; set; }
    }
}
