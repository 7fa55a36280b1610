namespace Valrelio.Entity
{
	/// <summary>
	/// 语言字典分页查询
	/// </summary>
	public class LangNodeQuery : BaseQuery
	{
		/// <summary>
		/// 动态页ID
		/// </summary>
		public string NodeName { get; set; }

		/// <summary>
		/// 节点标题（参考）
		/// </summary>
		public string NodeTitle { get; set; }

		/// <summary>
		/// 是否系统生成(请勿修改)
		/// </summary>
		public bool? IsSystem { get; set; }
	}
}
