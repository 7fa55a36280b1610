using System;

namespace BELRIVEL.Entity
{
    public class ErpToMallSalesOrderLine
    {
        /// <summary>
        /// 订单明细Id
        /// </summary>
        public Guid? OrderLineID { get; set; }
        /// <summary>
        /// 厂牌
        /// </summary>
        public string MFG { get; set; }
        /// <summary>
        /// Date Code
        /// </summary>
        public string DateCode { get; set; }
        /// <summary>
        /// 封装
        /// </summary>
        public string Package { get; set; }
        /// <summary>
        /// 购买数量
        /// </summary>
        public int Qty { get; set; }
        /// <summary>
        /// 产品单价
        /// </summary>
        public decimal? UnitPrice { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
    }
}
