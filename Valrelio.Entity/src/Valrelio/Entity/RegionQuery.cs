/*
 * Paged query filtering regions by NameCN and continent.
 */
namespace Valrelio.Entity
{
    public class RegionQuery : BaseQuery
    {
        public string NameCN { get; set; }
        public string Continent { get; set; }
    }
}
