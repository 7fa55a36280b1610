using System.ComponentModel.DataAnnotations;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 组织输入基类
	/// </summary>
	public class OrgInputBase : ValidationModel
	{
		/// <summary>
		/// 名称
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// 组织类型(0-集团 10-公司 20-部门 30-销售)
		/// </summary>
		public int? OrgType { get; set; }

		/// <summary>
		/// 上级负责人
		/// </summary>
		public string ManagerId { get; set; }

		/// <summary>
		/// 上级组织
		/// </summary>
		public string ParentId { get; set; }

		/// <summary>
		/// 描述
		/// </summary>
		public string Description { get; set; }
	}

	/// <summary>
	/// 添加组织Input
	/// </summary>
	public class AddOrgInput : OrgInputBase
	{

	}

	/// <summary>
	/// 修改组织Input
	/// </summary>
	public class UpdateOrgInput : OrgInputBase
	{
		/// <summary>
		/// Id
		/// </summary>
		[Required(ErrorMessage = "{0}不能为空")]
		public string Id { get; set; }
	}
}
