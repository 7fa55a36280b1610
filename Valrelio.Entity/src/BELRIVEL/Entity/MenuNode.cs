/*
 * Two-level menu: one main menu with its child menus.
 */
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class MenuNode
    {
        public Menu MainMenu { get; set; }
        public List<Menu> ChildMenus { get; set; }
    }
}
