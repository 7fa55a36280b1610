/*
 * Describes one popular-search entry: a product's ID, part number and manufacturer, plus its link.
 */
namespace BELRIVEL.Entity
{
    /// <summary>
    /// pupular search
    /// </summary>
    public class PopularSearchODto
    {
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public string LinkUrl { get; set; }
    }
}
