/*
 * Popular-search query filtered by part number and manufacturer.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 热搜型号查询
    /// </summary>
    public class PopularSearchesQuery : BaseQuery
    {
        public string PartNo { get; set; }

        public string MFG { get; set; }
    }
}
