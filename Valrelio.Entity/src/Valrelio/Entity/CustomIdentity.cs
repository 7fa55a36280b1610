/*
 * Builds an identity for a signed-in user from a UserIdentity and a token, copying them into flat
 * properties. The second constructor passes the authentication, name and role claim types to
 * ClaimsIdentity. It copies the user id, names, token, admin flag and user type only when the
 * UserIdentity is non-null; otherwise they keep their defaults. CustomPrincipal reads IsAdmin from
 * it to answer role checks.
 */
using System;
using System.Security.Claims;
using TALVARIO.Util;
using Microsoft.AspNetCore.Http;

namespace Valrelio.Entity
{
    public class CustomIdentity : ClaimsIdentity
    {
        /// <summary>
        /// 返回给Web的授权Token(UserID+CompanyId+Timestamp)
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// 认证类型Jwt
        /// </summary>
        public string AuthenticationType { get; set; }
        /// <summary>
        /// 用户ID
        /// </summary>
        public Guid? UserID { get; set; }
        /// <summary>
        /// 用户常用名
        /// </summary>
        public string Name { get; set; }
        public string NickName { get; set; }
        public string CompanyName { get; set; }
        /// <summary>
        /// 用户全面信息
        /// </summary>
        public UserIdentity UserIdentity { get; set; }
        /// <summary>
        /// 是否管理员
        /// </summary>
        public bool? IsAdmin { get; set; }
        
        private HttpContext context = HttpContextBase.Current;

        public CustomIdentity(string authenticationType) : base(authenticationType)
        {
            this.AuthenticationType = authenticationType;
        }

        /// <summary>
        /// The three type strings go to the ClaimsIdentity base, and the authentication type is also
        /// kept in AuthenticationType. AuthenticationType and Name declared here hide the base members,
        /// so code that reads them through a ClaimsIdentity reference gets the base values instead.
        /// </summary>
        public CustomIdentity(UserIdentity userIndentity, string selfToken,string authenticationType, string nameType, string roleType) : base(authenticationType, nameType, roleType)
        {
            UserIdentity = userIndentity;
            this.AuthenticationType = authenticationType;
            if (UserIdentity!=null)
            {
                this.UserID = userIndentity.UserID;
                this.CompanyName = userIndentity.CompanyName;
                this.Name = UserIdentity.UserName;
                this.NickName = userIndentity.NickName;
              
                // Token is set from selfToken only when a UserIdentity is given; otherwise the
                // token argument is dropped.
                this.Token = selfToken;
                this.IsAdmin = userIndentity.IsAdmin;
                UserType = userIndentity.UserType;
            }
          
        }
        /// <summary>
        /// 用户类型
        /// </summary>
        public UserType UserType { get; set; }
    }
}
