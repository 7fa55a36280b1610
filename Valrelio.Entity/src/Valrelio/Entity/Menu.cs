/*
 * Maps the Menu table of top-level menu entries, identified both by a Guid MenuID and by a
 * MenuCode. ParentCode and Level give each entry's position. Second-level items come from MenuSub
 * and can be held in SubList.
 */
using Chloe.Annotations;
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// Menu表
    /// </summary>
    [Table("Menu")]
    public class Menu
    {
        [Column(IsPrimaryKey = true)]
        public Guid? MenuID { get; set; }
        public string MenuCode { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string IconClass { get; set; }
        public string ParentCode { get; set; }
        public int? Level { get; set; }
        public string Url { get; set; }
        public string RefUrl { get; set; }
        /// <summary>
        /// Not stored; it is filled with the MenuSub rows whose MenuID matches this menu's MenuID.
        /// </summary>
        [NotMapped]
        public List<MenuSub> SubList { get; set; }
    }
}
