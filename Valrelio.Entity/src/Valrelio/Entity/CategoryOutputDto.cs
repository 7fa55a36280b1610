/*
 * Category output shapes: CategoryOutputDto describes one category together with its parent's
 * name, custom name and link. PCategoryOutputDto describes a parent category with an icon and its
 * child categories in ChildList.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class CategoryOutputDto
    {
        public int? CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string CustomName { get; set; }
        public string LinkUrl { get; set; }
        public string Description { get; set; }
        public int GoodsCount { get; set; }
        /// <summary>
        /// ParentID is a non-nullable int, so a parent that is never set reads as 0.
        /// </summary>
        public int ParentID { get; set; }
        public string ParentName { get; set; }
        public string ParentCustomName { get; set; }
        public string ParentLinkUrl { get; set; }
    }

    public class PCategoryOutputDto
    {
        public int? CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string CustomName { get; set; }
        public string LinkUrl { get; set; }
        /// <summary>
        /// Description starts as an empty string rather than null, unlike the other text members.
        /// </summary>
        public string Description { get; set; } = "";
        public string IconPath { get; set; }
        public int GoodsCount { get; set; }
        public List<CategoryOutputDto> ChildList { get; set; }
    }
}
