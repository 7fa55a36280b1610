/*
 * Product paging query that combines text, ID and stock filters with attribute-based filtering.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// 型号分页查询参数
    /// </summary>
    public class ProductQuery : BaseQuery
    {
        public string PartNo { get; set; }

        public int? MFGID { get; set; }

        /// <summary>
        /// List form beside the single MFGID above, and both can be set on one instance.
        /// </summary>
        public List<int> MFGIDs { get; set; }

        public int? ParentID { get; set; }

        public int? CategoryID { get; set; }

        public bool? InStock { get; set; }

        public string ParentCustomName { get; set; }

        public string CustomName { get; set; }

        public string Param { get; set; }

        /// <summary>
        /// Null unless assigned, like AttributesNames below.
        /// </summary>
        public List<AttributeRequestModel> Attributes { get; set; }

        /// <summary>
        /// 属性key集合
        /// </summary>
        public List<string> AttributesNames { get; set; }
    }
}
