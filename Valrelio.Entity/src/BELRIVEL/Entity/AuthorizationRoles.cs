/*
 * Role name constants for authorization checks, with AllScopes joining all four so that one list
 * can admit any role.
 */
namespace BELRIVEL.Entity
{
    /// <summary>
    /// GlobalAdmin's value is "SupplierAdmin", so role data must carry that string, not
    /// "GlobalAdmin".
    /// </summary>
    public static class AuthorizationRoles
    {
        /// <summary>
        /// 供应商管理员.
        /// </summary>
        public const string Supplier = "Supplier";
        /// <summary>
        /// 用户/代表.
        /// </summary>
        public const string User = "User";
        /// <summary>
        /// 总部管理员.
        /// </summary>
        public const string GlobalAdmin = "SupplierAdmin";
        /// <summary>
        /// 后台管理员
        /// </summary>
        public const string Admin = "Admin";
        /// <summary>
        /// 允许<see cref="Supplier"/>或<see cref="GlobalAdmin"/>或<see cref="User"/>或<see cref="Admin"/>.
        /// </summary>
        public static readonly string[] AllScopes = new string[] { Supplier, User, Admin, GlobalAdmin };
    }
}
