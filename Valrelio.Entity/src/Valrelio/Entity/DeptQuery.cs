/*
 * Department paging query filtered by department code and name.
 */
namespace Valrelio.Entity
{
	/// <summary>
	/// 部门分页查询参数
	/// </summary>
	public class DeptQuery : BaseQuery
	{
		public string DeptCode { get; set; }
		public string DeptName { get; set; }
	}
}
