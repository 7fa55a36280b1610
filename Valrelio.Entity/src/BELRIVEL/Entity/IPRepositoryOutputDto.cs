namespace BELRIVEL.Entity
{
	/// <summary>
	/// IP库Dto
	/// </summary>
	public class IPRepositoryOutputDto
	{
		/// <summary>
		/// IP地址
		/// </summary>
		public string IP { get; set; }

		/// <summary>
		/// IP属地
		/// </summary>
		public string IPLocation { get; set; }
	}
}
