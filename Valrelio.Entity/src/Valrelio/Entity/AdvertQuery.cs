/*
 * Holds filter values for querying adverts by name, code and type.
 */
namespace Valrelio.Entity
{
    public class AdvertQuery : BaseQuery
    {
        public string AdvertName { get; set; }
        public string AdvertCode { get; set; }
        public string AdvertType { get; set; }
    }
}
