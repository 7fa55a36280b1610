/*
 * Looks up admin accounts through _dbContext, checks a password against the stored hash, and on
 * success builds a UserIdentity whose access token is written to the current HTTP response. Each
 * sign-in method follows the same path: FindByName or FindByNameAsync, then CheckPasswordAsync,
 * then CreateUserAuth or CreateUserAuthToken. The name and async ID finders register the account
 * they find for tracking with the context. AddUserRole syncs UserRole rows to a given set. The
 * write methods return IdentityResult.Success without looking at the result of the database call.
 */
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Identity;
using TALVARIO.DB.Utils;
using Valrelio.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Chloe.Core;
using System.Security.Claims;
using TALVARIO.Util;
using TALVARIO.Util.NetClient;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using Chloe.Extension;
using Chloe.InternalExtensions;
using Chloe.Data;
using Chloe;
using Valrelio.Infrastructure;
using System.Net;
using System.Dynamic;
using System.Collections;
using Valrelio.Common;
using TALVARIO.ExpressionExt;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Http;
using static TALVARIO.Util.Crypto;

namespace Valrelio.Domain
{
    public class AdminAuthenticator
    {
        public DataAccessor _companyAccessor { get; set; }
        /// <summary>
        /// Must be assigned before any lookup, role or write method is called, because every
        /// database call in this class goes through it.
        /// </summary>
        public BusContext _dbContext { get; set; }

        /// <summary>
        /// Returns null when no user name matches. A match is registered with the context's
        /// tracking before it is returned.
        /// </summary>
        public async Task<AdminUser> FindByNameAsync(string userName)
        {
            AdminUser admin = await _dbContext.Query<AdminUser>().FirstOrDefaultAsync(a => a.UserName == userName);
            if (admin != null)
            {
                _dbContext.TrackEntity(admin);
            }
            return admin;
        }

        public AdminUser FindByName(string userName)
        {
            AdminUser admin = _dbContext.Query<AdminUser>().FirstOrDefault(a => a.UserName == userName);
            if (admin != null)
            {
                _dbContext.TrackEntity(admin);
            }
            return admin;
        }

        public async Task<AdminUser> FindByIdAsync(Guid? userId)
        {
            AdminUser admin = await _dbContext.Query<AdminUser>().FirstOrDefaultAsync(a => a.UserID == userId);
            if (admin != null)
            {
                _dbContext.TrackEntity(admin);
            }
            return admin;
        }

        /// <summary>
        /// Unlike FindByIdAsync, this does not register the result for tracking.
        /// </summary>
        public AdminUser FindById(Guid? userId)
        {
            return _dbContext.Query<AdminUser>().FirstOrDefault(a => a.UserID == userId);
        }

        /// <summary>
        /// Inner-joins UserRole to Role on RoleID and keeps the rows for this user. Only RoleID and
        /// RoleName are filled in on each returned Role. A user with no rows gets an empty list.
        /// </summary>
        public IList<Role> GetRoles(Guid? userId)
        {
            return _dbContext.JoinQuery<UserRole,Role>((ur,r)=> new object[] { JoinType.InnerJoin, ur.RoleID==r.RoleID })
                .Select((ur,r)=> new
                {
                    ur,r
                })
                .Where(a => a.ur.UserID == userId)
                .Select(a=>new Role
                {
                    RoleID=a.r.RoleID,
                    RoleName=a.r.RoleName
                }).ToList();
        }
        /// <summary>
        /// Same join and filter as GetRoles, but it returns just the role names.
        /// </summary>
        public IList<string> GetRoleNames(Guid? userId)
        {
            return _dbContext.JoinQuery<UserRole, Role>((ur, r) => new object[] { JoinType.InnerJoin, ur.RoleID == r.RoleID })
                .Select((ur, r) => new
                {
                    ur,
                    r
                })
                .Where(a => a.ur.UserID == userId)
                .Select(a=>a.r.RoleName)
                .ToList();
        }

        /// <summary>
        /// Makes the user's UserRole rows match roleIDs. For example, existing {A, B} with roleIDs
        /// {B, C} inserts C, deletes A and keeps B. An empty array skips the whole body, so a
        /// user's roles can't be cleared through this method. A null array throws at the Length
        /// check.
        /// </summary>
        public void AddUserRole(Guid? userId, Guid?[] roleIDs)
        {
            if (userId.ToGuid() != Guid.Empty && roleIDs.Length > 0)
            {
                // Read once before any change, so rows inserted by the first loop are not seen by
                // the delete loop that follows.
                var existsList = _dbContext.Query<UserRole>().Where(a => a.UserID == userId).Select(a => a.RoleID).Distinct().ToList();
                roleIDs.ForEach(a =>
                {
                    if (!existsList.Contains(a))
                    {
                        var ur = new UserRole();
                        ur.URID = Guid.NewGuid();
                        ur.UserID = userId;
                        ur.RoleID = a;
                        _dbContext.Insert(ur);
                    }
                });

                // Removes each role the user had that is no longer in roleIDs, matching on both
                // RoleID and UserID.
                existsList.ForEach(a =>
                {
                    if (!roleIDs.Contains(a))
                    {
                        _dbContext.Delete<UserRole>(ur => ur.RoleID == a && ur.UserID == userId);
                    }
                });
            }
        }

        /// <summary>
        /// Stores only the result of Crypto.HashPassword on the user before inserting. The plain
        /// password is not saved.
        /// </summary>
        public async Task<IdentityResult> CreateAsync(AdminUser user, string password)
        {
            var passwordHash = Crypto.HashPassword(password);
            user.PasswordHash = passwordHash;
            await _dbContext.InsertAsync(user);
            return IdentityResult.Success;
        }
        public IdentityResult Create(AdminUser user, string password)
        {
            var passwordHash = Crypto.HashPassword(password);
            user.PasswordHash = passwordHash;
            _dbContext.Insert(user);
            return IdentityResult.Success;
        }

        public async Task<IdentityResult> DeleteAsync(AdminUser user)
        {
            await _dbContext.DeleteAsync(user);
            return IdentityResult.Success;
        }

        public async Task<IdentityResult> UpdateAsync(AdminUser user)
        {
            await _dbContext.UpdateAsync(user);
            return IdentityResult.Success;
        }
        public IdentityResult Update(AdminUser user)
        {
            _dbContext.Update(user);
            return IdentityResult.Success;
        }

        /// <summary>
        /// Runs synchronously despite its name. Any verification result other than Success gives
        /// false.
        /// </summary>
        public bool CheckPasswordAsync(AdminUser user, string password)
        {
            var r= PasswordHasher.VerifyHashedPassword(user.PasswordHash, password);
            return  r== Crypto.PasswordVerificationResult.Success;
        }

        /// <summary>
        /// An unknown user name and a wrong password both return Failure, so a caller can't tell
        /// them apart.
        /// </summary>
        public async Task<SignInStatus> PasswordSignInAsync(string userName, string password, bool isPersistent)
        {
           AdminUser user = await FindByNameAsync(userName).WithCurrentCulture();
            if (user == null)
            {
                return SignInStatus.Failure;
            }
            if (this.CheckPasswordAsync(user, password))
            {
                this.CreateUserAuth(user, isPersistent);
                return SignInStatus.Success;
            }
            else
            {
                return SignInStatus.Failure;
            }
        }

        /// <summary>
        /// Synchronous twin of PasswordSignInAsync with the same checks and the same results.
        /// </summary>
        public SignInStatus PasswordSignIn(string userName, string password, bool isPersistent)
        {
            AdminUser user =  FindByName(userName);
            if (user == null)
            {
                return SignInStatus.Failure;
            }
            if (this.CheckPasswordAsync(user, password))
            {
                this.CreateUserAuth(user, isPersistent);
                return SignInStatus.Success;
            }
            else
            {
                return SignInStatus.Failure;
            }
        }

        /// <summary>
        /// Returns the identity with the status so the caller can use the token directly. Identity
        /// is null whenever the status is Failure.
        /// </summary>
        public (SignInStatus Status, UserIdentity Identity) PasswordSignInToken(string userName, string password, bool isPersistent)
        {
            AdminUser user = FindByName(userName);
            if (user == null)
            {
                return (SignInStatus.Failure, null);
            }
            if (this.CheckPasswordAsync(user, password))
            {
                UserIdentity userIdentity=this.CreateUserAuthToken(user, isPersistent);
                return (SignInStatus.Success, userIdentity);
            }
            else
            {
                return (SignInStatus.Failure, null);
            }
        }

        public void SignIn(AdminUser user, bool isPersistent)
        {
            this.CreateUserAuth(user, isPersistent);
        }

        /// <summary>
        /// Registers the user for tracking before the new hash is assigned, then updates. The new
        /// password is kept only as its hash.
        /// </summary>
        public IdentityResult ResetPassword(AdminUser user, string newPassword)
        {
            _dbContext.TrackEntity(user);
            user.PasswordHash = Crypto.HashPassword(newPassword);
            _dbContext.Update(user);
            return IdentityResult.Success;
        }

        /// <summary>
        /// Copies the user's fields with MapTo, casts the numeric UserType to the enum, and sets
        /// IsAdmin. It then replaces the identity with the one returned by TokenHandler.CreateAuth,
        /// passing 24 * 60 = 1440 as the third argument. This needs a current HTTP context.
        /// </summary>
        public void CreateUserAuth(AdminUser user, bool isPersistent)
        {
            UserIdentity userIdentity = new UserIdentity();
            user.MapTo(userIdentity);
            userIdentity.UserType = (UserType)user.UserType.ToInt32();
            userIdentity.IsAdmin = true;
            userIdentity = TokenHandler.CreateAuth(userIdentity, isPersistent, 24 * 60);

            // Under CORS, listing Authorization in Access-Control-Expose-Headers lets browser
            // scripts on cross-origin requests read the token header set next.
            HttpContextBase.Current.Response.Headers.Add("Access-Control-Expose-Headers", "Authorization");
            HttpContextBase.Current.Response.Headers.Add("Authorization", userIdentity.AccessToken);

        }
        /// <summary>
        /// Same steps and headers as CreateUserAuth, but it also returns the identity to the
        /// caller.
        /// </summary>
        public UserIdentity CreateUserAuthToken(AdminUser user, bool isPersistent)
        {
            UserIdentity userIdentity = new UserIdentity();
            user.MapTo(userIdentity);
            userIdentity.UserType = (UserType)user.UserType.ToInt32();
            userIdentity.IsAdmin = true;
            userIdentity = TokenHandler.CreateAuth(userIdentity, isPersistent, 24 * 60);
            HttpContextBase.Current.Response.Headers.Add("Access-Control-Expose-Headers", "Authorization");
            HttpContextBase.Current.Response.Headers.Add("Authorization", userIdentity.AccessToken);
            return userIdentity;
        }
        /// <summary>
        /// Uses the user argument only for its UserID and re-reads the account. If no row matches,
        /// adminUser is null and the UserType check throws.
        /// </summary>
        public UserType TranUserRole(AdminUser user,ref bool isAdmin)
        {
            AdminUser adminUser = _dbContext.Query<AdminUser>().FirstOrDefault(a => a.UserID == user.UserID);

            // UserType 1 maps to Admin, 2 to Finance, and any other value to Expert. isAdmin is
            // set true in all three branches.
            if (adminUser.UserType== 1)
            {
                isAdmin = true;
                return UserType.Admin;
            }
            else if (adminUser.UserType == 2)
            {
                isAdmin = true;
                return UserType.Finance;
            }
            else
            {
                isAdmin = true;
                return UserType.Expert;
            }
        }

    }
}
