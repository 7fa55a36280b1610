/*
 * Product for comparison whose AttributeList hides the base list of another element type; code
 * holding it as ProductEx reads the base list instead.
 */
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class CompareProductEx: ProductEx
    {
        /// <summary>
        /// PID属性列表
        /// </summary>
        public List<AttributeOutputDto> AttributeList { get; set; }
    }
}
