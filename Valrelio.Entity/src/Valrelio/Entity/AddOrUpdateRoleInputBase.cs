/*
 * Shared fields of a role create or update request: a required name, optional sort order, enabled
 * flag, description, and permission IDs sent as one comma-joined string that GetPermissionIds
 * splits.
 */
using System.ComponentModel.DataAnnotations;


namespace Valrelio.Entity
{
    public class AddOrUpdateRoleInputBase : ValidationModel
    {
        /// <summary>
        /// 名称
        /// </summary>
        [Required(ErrorMessage = "角色名称不能为空")]
        public string Name { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 菜单IDS逗号相隔 前端传过来用这个
        /// </summary>
        public string PermissionIds { get; set; }

        /// <summary>
        /// 返回菜单IDS的拆分的数组
        /// </summary>
        /// <returns></returns>
        public string[] GetPermissionIds()
        {

            // A null string gives an empty array, so callers can loop without a null check.
            if (PermissionIds == null) return new string[0];

            // Pieces are neither trimmed nor filtered, so "a, b" yields "a" and " b".
            return PermissionIds.Split(',');
        }

    }
}
