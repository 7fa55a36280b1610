namespace Valrelio.Entity
{
	/// <summary>
	/// 模块型号分页查询参数
	/// </summary>
	public class ModuleProductQuery : BaseQuery
	{
		/// <summary>
		/// 模块ID
		/// </summary>
		public int ModuleID { get; set; }

		/// <summary>
		/// 型号
		/// </summary>
		public string PartNo { get; set; }

		/// <summary>
		/// 厂商
		/// </summary>
		public string MFG { get; set; }
	}
}
