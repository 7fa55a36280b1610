/*
 * Maps the header of a parts quote request to the BomMaster table, keyed by the Guid BMID; its
 * line items are BomDetail rows carrying the same BMID. Besides copies of customer, contact and
 * location data, it holds counters (DetailCount, QuoteCount, InquireCount, NoStockCount) and
 * status strings. These counters are ordinary columns, not derived from the details, so they
 * change only when code writes them. A request with 3 details of which 2 are quoted reads 3 and 2
 * only after both values are saved. SalerName, DQCount, DICount, CountryN and DetailList are not
 * stored.
 */
using Chloe.Annotations;
using System;
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 询价单主表
    /// </summary>
    [Table(Name = "BomMaster")]
    public class BomMaster
    {
        /// <summary>
        /// Empty explicit constructor. If another constructor is added, C# stops generating the
        /// implicit one; this one keeps new BomMaster() and parameterless creation working.
        /// </summary>
        public BomMaster()
        {
        }

        /// <summary>
        /// 主键Id
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid? BMID { get; set; }
        /// <summary>
        /// 询价单编号
        /// </summary>
        public string BomNo { get; set; }
        /// <summary>
        /// 询价日期
        /// </summary>
        public DateTime? BomDate { get; set; }
        /// <summary>
        /// 客户Id
        /// </summary>
        public Guid? CompanyID { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string CompanyName { get; set; }
        /// <summary>
        /// 联系人
        /// </summary>
        public Guid? ContactID { get; set; }
        /// <summary>
        /// 联系人
        /// </summary>
        public string Contact { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// 电话
        /// </summary>
        public string Telephone { get; set; }
        /// <summary>
        /// 传真
        /// </summary>
        public string Fax { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 报价币种
        /// </summary>
        public string Currency { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public Guid? CreatorID { get; set; }
        /// <summary>
        /// 业务员Id
        /// </summary>
        public Guid? SalerID { get; set; }
        /// <summary>
        /// 业务员
        /// </summary>
        [NotMapped]
        public string SalerName { get; set; }
        /// <summary>
        /// 明细数量
        /// </summary>
        public int? DetailCount { get; set; }

        /// <summary>
        /// 已报价数量
        /// </summary>
        public int? QuoteCount { get; set; }
        /// <summary>
        /// 已询价数量
        /// </summary>
        public int? InquireCount { get; set; }

        /// <summary>
        /// 无货数量
        /// </summary>
        public int? NoStockCount { get; set; }
        /// <summary>
        /// DQ数量
        /// </summary>
        [NotMapped]
        public string DQCount { get; set; }
        /// <summary>
        /// DI数量
        /// </summary>
        [NotMapped]
        public string DICount { get; set; }

        /// <summary>
        /// 附件地址
        /// </summary>
        public string FileUrl { get; set; }
        /// <summary>
        /// 国家
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// Not stored. Chloe skips it, so it carries only a value code sets next to Country on the
        /// loaded object.
        /// </summary>
        [NotMapped]
        public string CountryN { get; set; }
        /// <summary>
        /// 洲/省
        /// </summary>
        public string State { get; set; }
        /// <summary>
        /// 城市
        /// </summary>
        public string City { get; set; }
        /// <summary>
        /// 详细地址
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// 阅读状态
        /// </summary>
        public string QuoteStatus { get; set; }
        /// <summary>
        /// 询价状态
        /// </summary>
        public string InquireStatus { get; set; }
        /// <summary>
        /// ERP Id
        /// </summary>
        public int? ErpID { get; set; }
        /// <summary>
        /// 注册站点 0 前台  1 后台
        /// </summary>
        public int? RegSite { get; set; }
        /// <summary>
        /// 状态  DQ 为DQ
        /// </summary>
        public int? Status { get; set; }
        /// <summary>
        /// 原客户Id
        /// </summary>
        public Guid? OCompanyID { get; set; }

        /// <summary>
        /// 原客户名称
        /// </summary>
        public string OCompanyName { get; set; }

        /// <summary>
        /// Not stored: loading a BomMaster leaves this null, and saving one writes none of these
        /// items. The details live in BomDetail rows whose BMID equals this BMID; code must query
        /// them and attach them here, then insert or update them separately.
        /// </summary>
        [NotMapped]
        public List<BomDetail> DetailList { get; set; }

        /// <summary>
        /// 附件交期
        /// </summary>
        public string DeliveryAttachUrl { get; set; }

        /// <summary>
        /// 订单来源  0全部 1邮箱 2web
        /// </summary>
        public int OrderSource { get; set; }

    }

}
