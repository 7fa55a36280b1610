namespace Valrelio.Entity
{
	/// <summary>
	/// 邮箱设置分页查询
	/// </summary>
	public class MailboxQuery : BaseQuery
	{
		/// <summary>
		/// 邮箱
		/// </summary>
		public string Email { get; set; }
           
	}
}
