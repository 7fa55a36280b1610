/*
 * Maps rows that link an old Guid category id to a new int category id, with the names on both
 * sides.
 */
using Chloe.Annotations;
using System;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// Every id here is nullable, so a row may hold an old category with no new one, or the
    /// reverse. Code reading it must check both.
    /// </summary>
    [Table(Name = "CategoryRelation")]
    public class CategoryRelation
    {
		/// <summary>
		///新目录id
		/// </summary>
		public  Nullable< int> NewID { get; set; }
		/// <summary>
		///老目录id
		/// </summary>
		public  Nullable< Guid> OldID { get; set; }
		/// <summary>
		///老目录父类
		/// </summary>
		public  Nullable< Guid> ParentID { get; set; }
		/// <summary>
		///老目录父级名称
		/// </summary>
		public  string PStandName { get; set; }
		/// <summary>
		///老目录标准名称
		/// </summary>
		public  string StandName { get; set; }
		/// <summary>
		///新目录父级自定义名称
		/// </summary>
		public  string PCustomName { get; set; }
		/// <summary>
		///新目录自定义名称
		/// </summary>
		public  string CustomName { get; set; }
		/// <summary>
		///新目录展示名称
		/// </summary>
		public  string CategoryName { get; set; }
	}
}
