/*
 * Carries a nullable ERP company id, customer and contact saler ids, and a blacklist flag.
 */
namespace BELRIVEL.Entity
{
    public class ErpSalerDto
    {
        public int? CompanyId { get; set; }

        public string CustomSaleId { get; set; }

        public string ContactSaleId { get; set; }

        public bool? IsBlacklist { get; set; }
    }
}
