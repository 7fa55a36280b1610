/*
 * Dictionary paging query filtered by dictionary code and name.
 */
namespace Valrelio.Entity
{
	/// <summary>
	/// 字典分页查询参数
	/// </summary>
	public class DictQuery : BaseQuery
	{
		public string DictCode { get; set; }

		public string DictName { get; set; }

	}
}
