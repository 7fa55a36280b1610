using Valrelio.Entity.ViewModels;
using Newtonsoft.Json;
using System.Collections.Generic;
using static System.Net.WebRequestMethods;

namespace Valrelio.Entity.Dtos
{
    /// <summary>
    /// Inquiry counts that are grouped under one SalesData.
    /// </summary>
    public class RFQModel
    {
        /// <summary>
        /// 新增询价数量
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        ///有效询价
        /// </summary>
        public int EffectiveNum { get; set; }
        /// <summary>
        ///无效询价数量
        /// </summary>
        public int UselessNum { get; set; }
        /// <summary>
        ///储存询价数量
        /// </summary>
        public int StoreNum { get; set; }
        /// <summary>
        ///极速下单数量
        /// </summary>
        public int OfflineNum { get; set; }
        /// <summary>
        ///成交订单数
        /// </summary>
        public int OrderCompletedNum { get; set; }
    }
    /// <summary>
    /// Material counts: the total, plus the in-stock and out-of-stock counts.
    /// </summary>
    public class MaterialModel
    {
        /// <summary>
        /// 新增物料数量
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        ///现货数量
        /// </summary>
        public int InStockNum { get; set; }
        /// <summary>
        ///非现货数量
        /// </summary>
        public int OutStockNum { get; set; }
    }
    /// <summary>
    /// One entry per country, where Num is the count for that country.
    /// </summary>
    public class CountryModel
    {
        /// <summary>
        /// 国家
        /// </summary>
        public string Country { get; set; } = string.Empty;
        public int Num { get; set; }
    }
    /// <summary>
    /// New and old customer counts.
    /// </summary>
    public class CustomerModel
    {
        /// <summary>
        ///新客户数量
        /// </summary>
        public int NewCustomerNum { get; set; }
        /// <summary>
        ///老客户数量
        /// </summary>
        public int OldCustomerNum { get; set; }
    }
    /// <summary>
    /// Inquiry counts by follow-up status.
    /// </summary>
    public class FollowModel
    {
        /// <summary>
        ///无需继续跟进
        /// </summary>
        public int NoMoreFollowNum { get; set; }
        /// <summary>
        ///跟进中
        /// </summary>
        public int FollowingUpNum { get; set; }
        /// <summary>
        ///客户已达成下一步行动
        /// </summary>
        public int FollowReachNum { get; set; }
        /// <summary>
        ///销售跟进不合规
        /// </summary>
        public int NonComplianceNum { get; set; }
    }
    /// <summary>
    /// Order counts: the total, plus the counts by payment and cancel or refund status.
    /// </summary>
    public class OrderModel
    {
        /// <summary>
        /// 新增订单数量
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        ///未支付订单数量
        /// </summary>
        public int UnpaidNum { get; set; }
        /// <summary>
        ///已支付订单数量
        /// </summary>
        public int PaidNum { get; set; }
        /// <summary>
        ///已取消订单数量
        /// </summary>
        public int CancelNum { get; set; }
        /// <summary>
        ///已退款订单数量
        /// </summary>
        public int RefundNum { get; set; }
    }
    /// <summary>
    /// Per-person sales figures keyed by Name and Email.
    /// </summary>
    public class SalesDataModel
    {
        public string Name { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;

        /// <summary>
        /// These are public fields, not properties. Both start as a fresh SalesData, so neither
        /// side is ever null after construction.
        /// </summary>
        public SalesData ErpSalesData = new SalesData();//erp销售数据
        public SalesData ValrelioSalesData = new SalesData();//jak销售数据
    }
    /// <summary>
    /// Every sub-model is created up front, so an empty result holds zero counts and an empty
    /// country list instead of nulls.
    /// </summary>
    public class SalesData
    {
        /// <summary>
        /// 新增询价
        /// </summary>
        public RFQModel RFQModel { get; set; } = new RFQModel();
        /// <summary>
        /// 新增物料
        /// </summary>
        public MaterialModel MaterialModel { get; set; }= new MaterialModel();
        /// <summary>
        /// 新客户开发国家
        /// </summary>
        public List<CountryModel> CountryModel { get; set; } = new List<CountryModel>();
        /// <summary>
        /// 新老客户数量
        /// </summary>
        public CustomerModel CustomerModel { get; set; } = new CustomerModel();
        /// <summary>
        /// 询价处理状态分布
        /// </summary>
        public FollowModel FollowModel { get; set; } = new FollowModel();
        /// <summary>
        /// 销售新增订单
        /// </summary>
        public OrderModel OrderModel { get; set; } = new OrderModel();
    }
}
