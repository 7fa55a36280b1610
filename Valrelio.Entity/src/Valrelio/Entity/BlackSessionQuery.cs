/*
 * Paging query over blacklisted sessions, filtered by one Session string.
 */
namespace Valrelio.Entity
{
	/// <summary>
	/// Session消息黑名单分页查询参数
	/// </summary>
	public class BlackSessionQuery : BaseQuery
	{
		public string Session { get; set; }
	}
}
