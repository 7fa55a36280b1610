namespace BELRIVEL.Entity
{
	/// <summary>
	/// 过滤筛选输出Dto
	/// </summary>
	public class FilterAttributeOutputDto : AttributeOutputDto
	{
		/// <summary>
		/// 属性值是否是复选
		/// </summary>
		public bool? IsMultiple { get; set; }
	}

	/// <summary>
	/// 过滤筛选厂商输出Dto
	/// </summary>
	public class FilterMfgOutputDto
	{
		/// <summary>
		/// 厂商Id
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// 厂商名称
		/// </summary>
		public string Name { get; set; }
	}
}
