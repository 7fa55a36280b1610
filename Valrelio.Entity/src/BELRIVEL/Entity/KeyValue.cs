using System;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 键值对
	/// </summary>
	[Serializable]
	public class KeyValue
	{
		/// <summary>
		/// 属性
		/// </summary>
		public string Key { get; set; }

		/// <summary>
		/// 值
		/// </summary>
		public string Value { get; set; }
	}

	/// <summary>
	/// 地区设置
	/// </summary>
	public class RegionModel
	{
		/// <summary>
		/// 国家简称
		/// </summary>
		public string CountryCode { get; set; }

		/// <summary>
		/// 国家名称
		/// </summary>
		public string CountryName { get; set; }

		/// <summary>
		/// 语言集合
		/// </summary>
		public System.Collections.Generic.List<string> LanguageList { get; set; }

		/// <summary>
		/// 币种集合
		/// </summary>
		public System.Collections.Generic.List<string> CurrencyList { get; set; }
	}

	/// <summary>
	/// 语言
	/// </summary>
	public class LanguageModel
	{
		/// <summary>
		/// 语言简称
		/// </summary>
		public string Language { get; set; }

		/// <summary>
		/// 语言中文
		/// </summary>
		public string LanguageCN { get; set; }

		/// <summary>
		/// 语言文本
		/// </summary>
		public string Text { get; set; }
	}

	/// <summary>
	/// 币种
	/// </summary>
	public class CurrencyModel
	{
		/// <summary>
		/// 币种简称
		/// </summary>
		public string Currency { get; set; }

		/// <summary>
		/// 币种中文
		/// </summary>
		public string CurrencyCN { get; set; }

		/// <summary>
		/// 币种文本
		/// </summary>
		public string Text { get; set; }

		/// <summary>
		/// 符号
		/// </summary>
		public string Symbol { get; set; }
	}

	/// <summary>
	/// 地区配置实现
	/// </summary>
	public class RegionalSettings
	{
		/// <summary>
		/// 语言集合
		/// </summary>
		public System.Collections.Generic.List<LanguageModel> LanguageList { get; set; }

		/// <summary>
		/// 币种集合
		/// </summary>
		public System.Collections.Generic.List<CurrencyModel> CurrencyList { get; set; }
	}
}
