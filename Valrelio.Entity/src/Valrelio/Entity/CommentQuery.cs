/*
 * Product-comment paging query filtering by nullable ProductID, part number, reviewer and content
 * text.
 */
namespace Valrelio.Entity
{
	/// <summary>
	/// 产品评论分页查询参数
	/// </summary>
	public class CommentQuery : BaseQuery
	{
		public int? ProductID { get; set; }

		public string PartNo { get; set; }

		public string Reviewer { get; set; }

		public string Content { get; set; }

	}
}
