/*
 * Promotion paging query filtered by activity name.
 */
namespace Valrelio.Entity
{
	/// <summary>
	/// 促销信息分页查询参数
	/// </summary>
	public class PromotionQuery : BaseQuery
	{
		public string ActivityName { get; set; }
	}
}
