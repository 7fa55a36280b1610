/*
 * Chloe mapping of a department. ParentID can point to another Dept's DeptID, and LeaderID holds a
 * person's ID.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "Dept")]
    public class Dept
    {
        [Column(IsPrimaryKey = true)]
        public Guid? DeptID { get; set; }
        public string DeptName { get; set; }
        public Guid? ParentID { get; set; }
        public int? FunctionType { get; set; }
        public Guid? LeaderID { get; set; }
        public string Desc { get; set; }
        /// <summary>
        /// CreateTime is not nullable, so an unset value is stored as DateTime.MinValue.
        /// </summary>
        public DateTime CreateTime { get; set; }
    }
}
