/*
 * Paging query over blacklisted companies, filtered by company name.
 */
namespace Valrelio.Entity
{
	/// <summary>
	/// 客户黑名单分页参数
	/// </summary>
	public class CompanyBlackQuery : BaseQuery
	{
		public string CompanyName { get; set; }
	}
}
