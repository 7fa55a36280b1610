namespace Valrelio.Entity
{
    /// <summary>
    /// 推送订单到erp，外部系统调用
    /// </summary>
    public class MallPushErpOrderParamter
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public int? OrderId { get; set; }
        //只能付款之后推送
        /// <summary>
        /// 销售收款最近类型
        /// </summary>
        public int? SaleSettleMethod { get; set; }

        /// <summary>
        /// 自选物流
        /// </summary>
        public string FreightCompany { get; set; }
        /// <summary>
        /// 物流账户
        /// </summary>
        public string FreightSettleAccount { get; set; }
        /// <summary>
        /// 运费支付类型
        /// </summary>
        public int? FreightSettleMethod { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 收货人
        /// </summary>
        public string Contact { get; set; }
        /// <summary>
        /// 联系类型
        /// </summary>
        public int? ContactType { get; set; }
        /// <summary>
        /// 联系电话
        /// </summary>
        public string ContactNumber { get; set; }
        /// <summary>
        /// 交货地址
        /// </summary>
        public ContactAddress ShipAddress { get; set; }
        /// <summary>
        /// 账单地址
        /// </summary>
        public ContactAddress BillAddress { get; set; }
        /// <summary>
        /// 增值税率
        /// </summary>
        public int? Taxrate { get; set; }
        /// <summary>
        /// 运费
        /// </summary>
        public decimal? FreightFee { get; set; }
        /// <summary>
        /// 服务费
        /// </summary>
        public decimal? ServiceFee { get; set; }
    }
}
