/*
 * Maps the MenuSub table of second-level menu items. Each row is linked to its parent Menu through
 * MenuID.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// Menu表二级菜单（MenuSub）
    /// </summary>
    [Table("MenuSub")]
    public class MenuSub
    {
        [Column(IsPrimaryKey = true)]
        public Guid? SubID { get; set; }
        public Guid? MenuID { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public string RefUrl { get; set; }
        /// <summary>
        /// A nullable bool, so a row can be true, false or unset.
        /// </summary>
        public bool? IsJump { get; set; }
    }
}
