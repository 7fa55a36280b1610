/*
 * Implements IIdentity with the system's own login details. The default constructor yields an
 * unauthenticated identity. The second constructor copies the id, account, nickname, company,
 * admin flag and user type from a UserIdentity, stores the given token, then marks the identity
 * authenticated. All properties stay publicly settable after construction.
 */
using Microsoft.AspNetCore.Http;
using System;
using System.Security.Principal;
using TALVARIO.Util;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 自己定义用户的身份验证信息
    /// </summary>
    public class CustomIdentity : IIdentity
    {
        /// <summary>
        /// This is a field initializer, so HttpContextBase.Current is read once as each instance is
        /// created, before either constructor body runs.
        /// </summary>
        private HttpContext context = HttpContextBase.Current;
        /// <summary>
        /// 自己系统的 token
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// IIdentity接口的属性
        /// </summary>
        public string AuthenticationType { get; set; }

        /// <summary>
        /// IIdentity接口的属性
        /// </summary>
        public bool IsAuthenticated { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        public Guid? UserID { get; set; }

        /// <summary>
        /// 帐号
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// 用户对象
        /// </summary>
        public UserIdentity UserIdentity { get; set; }

        /// <summary>
        /// 是否为管理员
        /// </summary>
        public bool? IsAdmin { get; set; }

        /// <summary>
        /// 用户类型
        /// </summary>
        public UserType UserType { get; set; }

        /// <summary>
        /// 默认初始化
        /// </summary>
        public CustomIdentity()
        {
            IsAuthenticated = false;
        }

        /// <summary>
        /// 初始化自己登录需要的信息
        /// </summary>
        public CustomIdentity(UserIdentity userIndentity, string selfToken)
        {
            // Stored before the null check, so UserIdentity holds whatever was passed, including
            // null.
            UserIdentity = userIndentity;

            if (UserIdentity != null)
            {
                UserID = userIndentity.UserID;
                CompanyName = userIndentity.CompanyName;
                Name = UserIdentity.UserName;
                NickName = userIndentity.NickName;
                Token = selfToken;
                IsAdmin = userIndentity.IsAdmin;
                UserType = userIndentity.UserType;
            }
            // Set outside the null check, so a null userIndentity still gives an authenticated
            // identity whose UserID, Name, Token and other copied fields keep their defaults.
            IsAuthenticated = true;
        }
    }
}
