/*
 * Extends CompanyAddress with a CountryN text value that the Chloe mapper ignores.
 */
namespace Valrelio.Entity
{
    public class CompanyAddressDto : CompanyAddress
    {
        [Chloe.Annotations.NotMapped]
        public string CountryN { get; set; }
    }
}
