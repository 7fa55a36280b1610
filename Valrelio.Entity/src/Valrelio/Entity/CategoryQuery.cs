/*
 * Category lookup parameters, where only OldCategoryQuery derives from BaseQuery and so carries
 * paging and time-range fields, while the two parent-category classes are plain filter holders.
 */
using System;

namespace Valrelio.Entity
{
	/// <summary>
	///旧分类查询
	/// </summary>
	public class OldCategoryQuery : BaseQuery
    {
	    public Guid? CategoryID { get;set; }
		public string PartNo { get; set; }
		public bool? InStock { get; set; }
		public bool? IsRoHS { get; set; }
		public bool? IsNew { get; set; }
        public string Param { get; set; }
    }

    /// <summary>
    /// Adds CategoryName and a nullable MFGID beyond the fields it shares with OldCategoryQuery.
    /// </summary>
    public class OldParentCategoryQuery
    {
	    public Guid? CategoryID { get;set; }
		public string CategoryName { get; set; }
		public string PartNo { get; set; }
		public int? MFGID { get; set; }
		public bool? InStock { get; set; }
		public bool? IsRoHS { get; set; }
		public bool? IsNew { get; set; }
    }

    public class ParentCategoryQuery
    {
	    public string CustomName { get;set; }
		public int? MFGID { get; set; }
  
    }
    
    
    
}
