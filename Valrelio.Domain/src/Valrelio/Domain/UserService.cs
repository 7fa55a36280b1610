/*
 * Serves back-office user lookups over DbContext. It resolves whose data a user may see, lists and
 * filters admin users, and, for quick orders, finds or creates a site member from a contact's
 * email. QueryAdmin returns an unexecuted query, and CheckAndSaveUser reports a new account
 * through its ref parameters.
 */
using Chloe;
using System;
using System.Collections.Generic;
using System.Linq;
using TALVARIO.Util;
using Valrelio.Entity;

namespace Valrelio.Domain
{
    /// <summary>
    /// 用户服务：后台用户查询、数据授权、销售列表、快速下单时的会员创建
    /// </summary>
    public class UserService : AppServiceBase
    {
        /// <summary>
        /// Only CheckAndSaveUser uses this property and _commonService, on its create path, so both
        /// must be set before a new member is created.
        /// </summary>
        public MemberAuthenticator _memberAuthenticator { get; set; }

        public CommonService _commonService { get; set; }

        /// <summary>
        /// 用户可查看其数据的用户ID：本人及数据授权表(DataAuthorize)中授权给他的用户
        /// </summary>
        public List<Guid?> GetUserDataAuthorize(Guid? userID)
        {
            var userIDs = DbContext.Query<DataAuthorize>().Where(a => a.UserID == userID).Select(a => a.ViewID).ToList();
            // The user's own id is always added and Distinct then drops repeats. For example,
            // grants B and A for user A give [B, A, A], returned as [B, A].
            userIDs.Add(userID);
            return userIDs.Distinct().ToList();
        }

        public AdminUser GetAdminUser(Guid? userID)
        {
            return DbContext.Query<AdminUser>().FirstOrDefault(a => a.UserID == userID);
        }

        /// <summary>
        /// 销售列表；functionType大于0时按职能类型筛选
        /// </summary>
        public List<AdminUser> GetSalersList(int functionType)
        {
            var q = DbContext.Query<AdminUser>().Where(a => a.UserType == (int)UserType.Saler);
            // A functionType of 0 or below applies no function filter, so every saler is returned,
            // ordered by NickName.
            if (functionType > 0)
            {
                q = q.Where(a => a.FunctionType == functionType);
            }
            return q.OrderBy(a => a.NickName).ToList();
        }

        /// <summary>
        /// 后台用户查询
        /// </summary>
        public IQuery<AdminUser> QueryAdmin(UserQuery query)
        {
            var q = DbContext.Query<AdminUser>();
            // Each given filter is a substring or equality test, and all of them combine with AND.
            // The query is returned unexecuted so the caller can page it or add clauses.
            if (!string.IsNullOrEmpty(query.UserName))
            {
                q = q.Where(a => a.UserName.Contains(query.UserName));
            }
            if (!string.IsNullOrEmpty(query.NickName))
            {
                q = q.Where(a => a.NickName.Contains(query.NickName));
            }
            if (!string.IsNullOrEmpty(query.Email))
            {
                q = q.Where(a => a.Email.Contains(query.Email));
            }
            if (!query.DeptID.IsEmpty())
            {
                q = q.Where(a => a.DeptID == query.DeptID);
            }
            if (!query.SalerID.IsListEmpty())
            {
                q = q.Where(a => query.SalerID.Contains(a.UserID));
            }
            return q.OrderBy(a => a.UserName);
        }

        /// <summary>
        /// 按联系人邮箱查找本站会员，不存在时以随机密码创建(needActive=true，password为该密码)
        /// </summary>
        public User CheckAndSaveUser(Contact contact, ref bool needActive, ref string password)
        {
            var userName = contact.Email;
            var user = DbContext.Query<User>().FirstOrDefault(a => a.UserName == userName && a.RegSite == _REGSITE);
            // An existing member is returned without touching needActive or password, so both keep
            // whatever the caller passed in.
            if (user != null)
            {
                return user;
            }
            user = _commonService.InitNewUser(contact);
            password = RandomHandler.GetRandomString(8, true, true, true, false);
            _memberAuthenticator.Create(user, password);
            needActive = true;
            return user;
        }
    }
}
