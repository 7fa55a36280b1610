/*
 * Pairs one top-level Menu with its child menus to form a toolbar tree.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 菜单测试菜单
    /// 登陆测试，返回的工具栏
    /// </summary>
    public class MenuNode
    {

        public Menu MainMenu { get; set; }

        /// <summary>
        /// 下级菜单
        /// </summary>
        public System.Collections.Generic.List<Menu> ChildMenus { get; set; }
    }
}
