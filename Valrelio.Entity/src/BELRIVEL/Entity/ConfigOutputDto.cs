namespace BELRIVEL.Entity
{
	/// <summary>
	/// 配置信息输出Dto
	/// </summary>
	public class ConfigOutputDto
	{
		/// <summary>
		/// 编码
		/// </summary>
		public string ConfigCode { get; set; }

		/// <summary>
		/// 语言
		/// </summary>
		public string Language { get; set; }

		/// <summary>
		/// 配置值
		/// </summary>
		public string ConfigValue { get; set; }

		/// <summary>
		/// 数据类型
		/// </summary>
		public int DataType { get; set; }
	}
}
