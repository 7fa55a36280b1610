/*
 * Feedback paging query filtered by subject, email and content.
 */
namespace Valrelio.Entity
{
	/// <summary>
	/// 用户反馈信息表分页查询参数
	/// </summary>
	public class FeedbackQuery : BaseQuery
	{
		public string Subject { get; set; }

		public string Email { get; set; }

		public string Content { get; set; }
	}
}
