using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// 下发订单
    /// </summary>
    public class ErpToMallSalesOrder
    {

        /// <summary>
        /// 订单id
        /// </summary>
        public Guid? OrderID { get; set; }

        /// <summary>
        /// 送货方式
        /// </summary>
        public string ShipmentMethod { get; set; }

        /// <summary>
        /// 快递账号
        /// </summary>
        public string ExpressAccount { get; set; }

        /// <summary>
        /// 运费金额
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

    /// <summary>
    /// 订单明细
    /// </summary>
    public class ErpToMallSalesOrderLine
    {
        /// <summary>
        /// 订单明细ID
        /// </summary>
        public Guid? OrderLineID { get; set; }

        /// <summary>
        /// 厂家
        /// </summary>
        public string MFG { get; set; }

        /// <summary>
        /// 批次号
        /// </summary>
        public string DateCode { get; set; }

        /// <summary>
        /// 封装方式
        /// </summary>
        public string Package { get; set; }
        /// <summary>
        /// 购买数量
        /// </summary>
        public int Qty { get; set; }

        /// <summary>
        /// 单价
        /// </summary>
        public decimal? UnitPrice { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

     
    }
    /// <summary>
    /// 送货地址信息
    /// </summary>
    public class ErpToMallOrderAddress
    {
        /// <summary>
        /// 联系人
        /// </summary>
        public string Contact { get; set; }
        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// 国家地区
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public string Telephone { get; set; }
    }
}
