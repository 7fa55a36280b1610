/*
 * Pairs one ProductModel with an image prefix string for the response.
 */
namespace Valrelio.Entity
{
    public class DatailsModel
    {
        public ProductModel ProductModel { get; set; }
        public string PrefixImg { get; set; }
    }

   
}
