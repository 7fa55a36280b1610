/*
 * Role creation request that adds the creating user's ID to the shared role fields.
 */
namespace Valrelio.Entity
{
    public class AddRoleInput : AddOrUpdateRoleInputBase
    {
        /// <summary>
        /// 创建者用户ID
        /// 创建人也就是应用于哪家保险公司的角色，可能为空，为空则为系统级角色
        /// </summary>
        public string CreateUserId { get; set; }


    }
}
