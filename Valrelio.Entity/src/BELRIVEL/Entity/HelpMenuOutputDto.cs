using System;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 帮助目录输出
	/// </summary>
	public class HelpMenuOutputDto
	{
		/// <summary>
		/// 文章Id
		/// </summary>
		public Guid? ArticleID { get; set; }

		/// <summary>
		/// 文章标题
		/// </summary>
		public string ArticleTitle { get; set; }

		/// <summary>
		/// 文章链接
		/// </summary>
		public string LinkUrl { get; set; }

		/// <summary>
		/// 子栏目
		/// </summary>
		public string SubType { get; set; }
	}
}
