using Chloe.Annotations;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 公司地址Dto
	/// </summary>
	public class CompanyAddressDto : CompanyAddress
	{
		/// <summary>
		/// 国家简称
		/// </summary>
		[NotMapped]
		public string CountryN { get; set; }
	}
}
