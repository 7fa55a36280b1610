using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// One flat row per BOM line, joining the BOM header, the customer, the assigned salesperson,
    /// the requested part and the quoted part.
    /// </summary>
    public class BomDetailOutputDto
    {
        /// <summary>
        /// BOM ID
        /// </summary>		
        public System.Guid? BMID { get; set; }
        /// <summary>
        /// BOM单号
        /// </summary>		
        public string BomNo { get; set; }
        /// <summary>
        /// Bom Date Time
        /// </summary>		
        public System.DateTime? BomDate { get; set; }


        /// <summary>
        /// 公司名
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
        /// 销售ID
        /// </summary>		
        public System.Guid? SalerID { get; set; }
        /// <summary>
        /// 销售姓名
        /// </summary>		
        public string SalerName { get; set; }

        /// <summary>
        /// Part Number
        /// </summary>		
        public string PartNo { get; set; }
        /// <summary>
        /// MFG
        /// </summary>		
        public string MFG { get; set; }
        /// <summary>
        /// Date Code
        /// </summary>		
        public string DateCode { get; set; }
        /// <summary>
        /// Package
        /// </summary>		
        public string Package { get; set; }
        /// <summary>
        /// Qty
        /// </summary>		
        public int? InquireQty { get; set; }
        /// <summary>
        /// 目标价格
        /// </summary>		
        public decimal? TargetPrice { get; set; }
        /// <summary>
        /// 状态
        /// </summary>		
        public string QuoteStatus { get; set; }

        /// <summary>
        /// Part Number
        /// </summary>		
        public string QuotePartNo { get; set; }
        /// <summary>
        /// MFG
        /// </summary>		
        public string QuoteMFG { get; set; }
        /// <summary>
        /// Date Code
        /// </summary>		
        public string QuoteDateCode { get; set; }
        /// <summary>
        /// Package
        /// </summary>		
        public string QuotePackage { get; set; }
        /// <summary>
        /// Qty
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
        /// 无货标记
        /// </summary>		
        public bool? NoStock { get; set; }

        /// <summary>
        /// Bom创建时间
        /// </summary>		
        public System.DateTime? CreateTime { get; set; }
    }

    /// <summary>
    /// Minimal BOM reference: its ID, its number and the owning company.
    /// </summary>
    public class BomOutputDto
    {
        /// <summary>
        /// BOM ID
        /// </summary>		
        public System.Guid? BMID { get; set; }
        /// <summary>
        /// BOM单号
        /// </summary>		
        public string BomNo { get; set; }

        /// <summary>
        /// 公司ID
        /// </summary>		
        public System.Guid? CompanyID { get; set; }
    }
}
