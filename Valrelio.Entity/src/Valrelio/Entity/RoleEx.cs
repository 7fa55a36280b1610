/*
 * Role plus a HasRole flag used when building the role tree.
 */
namespace Valrelio.Entity
{
    public class RoleEx : Role
    {
        /// <summary>
        /// 记录是否有角色
        /// 为了解析角色树SQL问题而增加虚拟字段
        /// </summary>
        public bool HasRole { get; set; }
    }
}
