/*
 * Wraps a CustomIdentity as a ClaimsPrincipal whose roles depend only on the identity's IsAdmin
 * flag and its authentication state.
 */
using TALVARIO.Util;
using System.Security.Principal;
using System.Security.Claims;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 系统中自定义的用户主体信息
    /// </summary>
    public class CustomPrincipal : ClaimsPrincipal
    {
        private IIdentity identity;

        //是否管理员
        private bool isAdmin;

        /// <summary>
        /// 初始化用户主体信息
        /// </summary>
        /// <param name="identity">用户身份信息</param>
        public CustomPrincipal(CustomIdentity identity)
        {
            this.identity = identity;
            // IsAdmin is converted once here, so later changes to the identity's IsAdmin do not
            // affect IsInRole.
            this.isAdmin = StringExt.ToBooleanHasNull(identity.IsAdmin);
        }

        /// <summary>
        /// 获取用户身份标识
        /// </summary>
        public override IIdentity Identity
        {
            get { return identity; }
        }

        /// <summary>
        /// 判断用户是否属于指定的角色
        /// </summary>
        /// <param name="role"></param>
        /// <returns></returns>
        public override bool IsInRole(string role)
        {
            // Only "Admin" and "User" can match, and the comparison is case-sensitive. An
            // authenticated admin is in "Admin" and not in "User", a non-admin is the reverse, and
            // an unauthenticated identity is in no role.
            if ((identity.IsAuthenticated && role == "Admin" && isAdmin)
                    || (identity.IsAuthenticated && role == "User" && !isAdmin))
            {
                return true;
            }
            return false;
        }
    }
}
