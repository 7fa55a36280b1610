/*
 * Paging query over IP-segment statistics, filtered by an IPSegment string.
 */
namespace Valrelio.Entity
{
    public class IPSegmentStatisticsQuery : BaseQuery
    {
        public string IPSegment { get; set; }
    }
}
