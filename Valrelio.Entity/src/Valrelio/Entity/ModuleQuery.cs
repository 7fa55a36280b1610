namespace Valrelio.Entity
{
	/// <summary>
	/// 模块分页查询参数
	/// </summary>
	public class ModuleQuery : BaseQuery
	{
		/// <summary>
		/// 模块ID
		/// </summary>
		public int ModuleID { get; set; }

		/// <summary>
		/// 标题
		/// </summary>
		public string Title { get; set; }
	}
}
