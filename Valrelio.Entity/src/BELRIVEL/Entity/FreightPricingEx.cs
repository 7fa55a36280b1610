/*
 * Freight pricing extended with flat TwoCode, NameCN and NameEN text fields.
 */
namespace BELRIVEL.Entity
{
    public class FreightPricingEx : FreightPricing
    {
        public string TwoCode { get; set; }
        public string NameCN { get; set; }
        public string NameEN { get; set; }
    }
}
