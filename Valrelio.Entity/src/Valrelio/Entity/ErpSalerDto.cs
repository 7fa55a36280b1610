/*
 * Holds the sales assignment for an ERP company: a nullable int company id, two salesperson id
 * strings kept apart, and the nullable blacklist flag.
 */
namespace Valrelio.Entity
{
    public class ErpSalerDto
    {
        /// <summary>
        /// ERP公司ID
        /// </summary>
        public int? CompanyId { get; set; }
        /// <summary>
        /// erp 客户销售员
        /// </summary>
        public string CustomSaleId { get; set; }
        /// <summary>
        /// 联系信息销售员
        /// </summary>
        public string ContactSaleId { get; set; }
        /// <summary>
        /// 是否黑名单企业 null/0=正常，1=黑名单
        /// </summary>
        public bool? IsBlacklist { get; set; }
    }
}
