/*
 * A popular search entry: product ID, part number, manufacturer and link.
 */
namespace Valrelio.Entity
{
    public class PopularSearchODto
    {
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public string LinkUrl { get; set; }
    }
}
