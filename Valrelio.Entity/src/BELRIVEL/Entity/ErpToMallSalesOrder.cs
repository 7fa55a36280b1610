using System;
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class ErpToMallSalesOrder
    {
        /// <summary>
        /// 订单Id
        /// </summary>
        public Guid? OrderID { get; set; }
        /// <summary>
        /// 出运方式
        /// </summary>
        public string ShipmentMethod { get; set; }
        /// <summary>
        /// 物流
        /// </summary>
        public string ExpressAccount { get; set; }
        /// <summary>
        /// 运费
        /// </summary>
        public decimal? Freight { get; set; }
        /// <summary>
        /// 手续费
        /// </summary>
        public decimal? HandlingCharge { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 订单明细
        /// </summary>
        public List<ErpToMallSalesOrderLine> Items { get; set; }
        /// <summary>
        /// 送货地址
        /// </summary>
        public ErpToMallOrderAddress ShipAddress { get; set; }
        /// <summary>
        /// 账单地址
        /// </summary>
        public ErpToMallOrderAddress BillingAddress { get; set; }
    }
}
