using System;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 询价单详情Dto
	/// </summary>
	public class BomDetailOutputDto
	{
		/// <summary>
		/// 询价单Id
		/// </summary>
		public Guid? BMID { get; set; }

		/// <summary>
		/// 询价单号
		/// </summary>
		public string BomNo { get; set; }

		/// <summary>
		/// 询价时间
		/// </summary>
		public DateTime? BomDate { get; set; }

		/// <summary>
		/// 公司名称
		/// </summary>
		public string CompanyName { get; set; }

		/// <summary>
		/// 联系人
		/// </summary>
		public string Contact { get; set; }

		/// <summary>
		/// 国家
		/// </summary>
		public string Country { get; set; }

		/// <summary>
		/// 邮箱
		/// </summary>
		public string Email { get; set; }

		/// <summary>
		/// 币种
		/// </summary>
		public string Currency { get; set; }

		/// <summary>
		/// 负责人Id
		/// </summary>
		public Guid? SalerID { get; set; }

		/// <summary>
		/// 负责人
		/// </summary>
		public string SalerName { get; set; }

		/// <summary>
		/// RFQ型号
		/// </summary>
		public string PartNo { get; set; }

		/// <summary>
		/// RFQ品牌
		/// </summary>
		public string MFG { get; set; }

		/// <summary>
		/// RFQ批次
		/// </summary>
		public string DateCode { get; set; }

		/// <summary>
		/// RFQ封装
		/// </summary>
		public string Package { get; set; }

		/// <summary>
		/// RFQ询价数量
		/// </summary>
		public int? InquireQty { get; set; }

		/// <summary>
		/// RFQ目标价
		/// </summary>
		public decimal? TargetPrice { get; set; }

		/// <summary>
		/// 报价状态
		/// </summary>
		public string QuoteStatus { get; set; }

		/// <summary>
		/// 报价型号
		/// </summary>
		public string QuotePartNo { get; set; }

		/// <summary>
		/// 报价品牌
		/// </summary>
		public string QuoteMFG { get; set; }

		/// <summary>
		/// 报价批次
		/// </summary>
		public string QuoteDateCode { get; set; }

		/// <summary>
		/// 报价封装
		/// </summary>
		public string QuotePackage { get; set; }

		/// <summary>
		/// 报价数量
		/// </summary>
		public int? QuoteQty { get; set; }

		/// <summary>
		/// 报价价格
		/// </summary>
		public decimal? QuotePrice { get; set; }

		/// <summary>
		/// 交期
		/// </summary>
		public string LeadTime { get; set; }

		/// <summary>
		/// 是否可以提供该款型
		/// </summary>
		public bool? NoStock { get; set; }

		/// <summary>
		/// 询价创建时间
		/// </summary>
		public DateTime? CreateTime { get; set; }
	}

	/// <summary>
	/// 询价单主体Dto
	/// </summary>
	public class BomOutputDto
	{
		/// <summary>
		/// 询价单Id
		/// </summary>
		public Guid? BMID { get; set; }

		/// <summary>
		/// 询价单号
		/// </summary>
		public string BomNo { get; set; }

		/// <summary>
		/// 公司Id
		/// </summary>
		public Guid? CompanyID { get; set; }
	}
}
