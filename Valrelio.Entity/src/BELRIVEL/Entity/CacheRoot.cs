using System.Xml.Serialization;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 缓存根节点XML实体
	/// </summary>
	public class CacheRoot
	{
		/// <summary>
		/// 缓存列表
		/// </summary>
		[XmlElement("Cache")]
		public Cache[] CacheList { get; set; }

		/// <summary>
		/// 缓存节点实体
		/// </summary>
		[XmlType(AnonymousType = true)]
		public class Cache
		{
			/// <summary>
			/// 缓存Key
			/// </summary>
			[XmlAttribute]
			public string Key { get; set; }

			/// <summary>
			/// 名称
			/// </summary>
			[XmlAttribute]
			public string Name { get; set; }

			/// <summary>
			/// 描述
			/// </summary>
			[XmlAttribute]
			public string Desc { get; set; }
		}
	}
}
