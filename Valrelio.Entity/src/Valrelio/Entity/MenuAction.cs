/*
 * Maps the MenuAction table of permissions for second-level menu operations. Each row refers to
 * its menu and its route by both Guid and code.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// Menu表二级菜单的操作权限（MenuAction）
    /// </summary>
    [Table("MenuAction")]
    public class MenuAction
    {
        [Column(IsPrimaryKey = true)]
        public Guid? ActionID { get; set; }
        public string ActionName { get; set; }
        /// <summary>
        /// The menu and route are each stored twice, as an ID and as a code, and nothing in this
        /// class keeps the two in step.
        /// </summary>
        public Guid? MenuID { get; set; }
        public string MenuCode { get; set; }
        public Guid? RouteID { get; set; }
        public string RouteCode { get; set; }
        public DateTime? CreateTime { get; set; }
    }
}
