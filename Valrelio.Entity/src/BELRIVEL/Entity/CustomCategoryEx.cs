/*
 * Custom category extended with a link URL and its products. CustomName has no setter and always
 * returns the base StandCategory, so assigning a name means setting StandCategory.
 */
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class CustomCategoryEx: CustomCategory
    {
        /// <summary>
        /// 自定义类目名称.
        /// </summary>
        public string CustomName { get { return StandCategory; } }
        /// <summary>
        /// 类目链接Url.
        /// </summary>
        public string LinkUrl { get; set; }
        public List<ProductEx> ProductList { get; set; }
    }
}
