namespace Valrelio.Entity
{
    /// <summary>
    /// 添加权限-传参
    /// </summary>
    public class AddPermissionInput : AddOrUpdatePermissionInputBase
    {
    }
}
