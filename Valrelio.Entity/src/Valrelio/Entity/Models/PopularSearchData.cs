/*
 * Plain record of one product link (ID, part number, maker and URL), with no table or index
 * mapping.
 */
namespace Valrelio.Entity.Models
{
    /// <summary>
    /// 热门搜索 : PopularSearchData
    /// </summary>
    public class PopularSearchData
    {
        public int ProductID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public string LinkUrl { get; set; }
    }
}
