/*
 * Crawler record paging query filtered by IP, UserAgent, remark and a nullable integer Type.
 */
namespace Valrelio.Entity
{
	/// <summary>
	/// 爬虫/蜘蛛分页查询
	/// </summary>
	public class CrawlerQuery : BaseQuery
	{
		public string IP { get; set; }

		public string UserAgent { get; set; }

		public int? Type { get; set; }

		public string Remark { get; set; }
	}
}
