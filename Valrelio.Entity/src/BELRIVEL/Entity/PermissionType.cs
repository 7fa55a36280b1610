/*
 * Four permission kinds stored as 1 to 4; the value 0 names none of them.
 */
namespace BELRIVEL.Entity;

public enum PermissionType
{
    权限菜单 = 1,

    公共菜单 = 2,

    权限项 = 3,

    节点组 = 4
}
