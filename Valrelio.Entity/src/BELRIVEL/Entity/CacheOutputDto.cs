namespace BELRIVEL.Entity
{
	/// <summary>
	/// 缓存输出Dto
	/// </summary>
	public class CacheOutputDto
	{
		/// <summary>
		/// 键
		/// </summary>
		public string Key { get; set; }

		/// <summary>
		/// 名称
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// 是否含有缓存
		/// </summary>
		public bool HasCache { get; set; }

		/// <summary>
		/// 缓存值
		/// </summary>
		public string Value { get; set; }

		/// <summary>
		/// 描述
		/// </summary>
		public string Desc { get; set; }
	}
}
