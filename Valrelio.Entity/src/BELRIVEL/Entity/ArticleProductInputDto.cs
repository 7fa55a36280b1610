/*
 * Links one article to a list of products, and separately describes one titled content column
 * attached to a product.
 */
using Valrelio.Entity;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 文章关联产品
    /// </summary>
    public class ArticleProductInputDto
    {
        /// <summary>
        /// 关键字ID
        /// </summary>
        public System.Guid? ArticleID { get; set; }

        /// <summary>
        /// 关联产品
        /// </summary>
        public System.Collections.Generic.List<ProductInputDto> ProductList { get; set; }
    }

    /// <summary>
    /// Every member is nullable, so each one can be left out of the input and must be checked
    /// before use.
    /// </summary>
    public class ProductColumnInputDto
    {
        public int? ProductID { get; set; }

        public int? SerialNo { get; set; }

        public string Column { get; set; }

        public string Title { get; set; }

        public string Content { get; set; }

        public bool? IsSpecial { get; set; }
    }
}
