/*
 * Access-statistics query filtering by IP and UserAgent strings, plus BaseQuery's inherited
 * fields.
 */
namespace Valrelio.Entity
{
    public class AccessStatisticsQuery : BaseQuery
    {
        public string IP { get; set; }
        public string UserAgent { get; set; }
    }
}
