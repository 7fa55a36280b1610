/*
 * Paged query filtering manufacturer records by MFG.
 */
namespace Valrelio.Entity
{
    public class TManufacturerQuery : BaseQuery
    {
        public string MFG { get; set; }
    }
}
