/*
 * ProductEx for comparison; its AttributeList of AttributeOutputDto hides the inherited list, so
 * code holding a ProductEx reference reads the other one.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class CompareProductEx:ProductEx
    {
        /// <summary>
        /// 属性集合
        /// </summary>
        public List<AttributeOutputDto> AttributeList {get;set;}
    }
}
