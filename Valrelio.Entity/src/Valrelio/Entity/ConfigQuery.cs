/*
 * System-setting paging query filtered by configuration code and name.
 */
namespace Valrelio.Entity
{
	/// <summary>
	/// 系统参数分页查询
	/// </summary>
	public class ConfigQuery : BaseQuery
	{
		public string ConfigCode { get; set; }

		public string ConfigName { get; set; }
	}
}
