/*
 * Manages site members: lookups by name, ID or Google/Facebook ID, account creation and updates,
 * password checks and changes, and sign-in and sign-out. Name and third-party lookups also filter
 * on _REGSITE, while ID lookups do not. Passwords are stored twice on the user, as a hash checked
 * by CheckPasswordAsync and as an encrypted copy. Sign-in verifies the password and then hands the
 * user to TokenHandler, which caches the session in Redis; the token goes into the current HTTP
 * response, and SignOut removes that session.
 */
using Chloe;
using Valrelio.Entity;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using TALVARIO.AutoMapper;
using TALVARIO.Util;
using System;
using System.Linq;
using System.Threading.Tasks;
using static TALVARIO.Util.Crypto;

namespace Valrelio.Domain {
	public class MemberAuthenticator : AppServiceBase {
		const int dbIndex = 2;
		/// <summary>
		/// 获取Google或者FB会员信息
		/// </summary>
		/// <param name="tpUserID"></param>
		/// <param name="referer">会员来源(1：google，其他：Facebook)</param>
		/// <returns></returns>
		public async Task<User> FindByTPUserIDAsync(string tpUserID, int referer) {
			User temp;
			if (1 == referer) {
				temp = await busContext.Query<User>().FirstOrDefaultAsync(a => a.GoogleID == tpUserID && a.RegSite == _REGSITE);
			} else {
				temp = await busContext.Query<User>().FirstOrDefaultAsync(a => a.FaceBookID == tpUserID && a.RegSite == _REGSITE);
			}
			return temp;
		}
		/// <summary>
		/// 根据用户名查找
		/// </summary>
		/// <param name="userName">用户名</param>
		/// <returns></returns>
		public async Task<User> FindByNameAsync(string userName) {
			return await busContext.Query<User>().FirstOrDefaultAsync(a => a.UserName == userName && a.RegSite == _REGSITE);
		}
		/// <summary>
		/// 根据用户名查找
		/// </summary>
		/// <param name="userName">用户名</param>
		/// <returns></returns>
		public User FindByName(string userName) {
			return busContext.Query<User>().FirstOrDefault(a => a.UserName == userName && a.RegSite == _REGSITE);
		}
		/// <summary>
		/// 根据Guid查询
		/// </summary>
		public async Task<User> FindByIdAsync(Guid? userId) {
			return await busContext.Query<User>().FirstOrDefaultAsync(a => a.UserID == userId);
		}
		/// <summary>
		/// 根据Guid查询
		/// </summary>
		public User FindById(Guid? userId) {
			return busContext.Query<User>().FirstOrDefault(a => a.UserID == userId);
		}
		/// <summary>
		/// 创建用户
		/// </summary>
		/// <param name="user">用户</param>
		/// <param name="password">用户密码</param>
		/// <returns></returns>
		public async Task<IdentityResult> CreateAsync(User user, string password) {
			// Both PasswordHash, used for verification, and Password, encrypted with CryptoHelper,
			// are set before the insert. Create and ResetPassword write the same pair, so the two
			// fields stay consistent. Success is returned once the insert call completes.
			var PasswordHash = Crypto.HashPassword(password);
			user.PasswordHash = PasswordHash;
			CryptoHelper cryptoHelper = new CryptoHelper("CHANGE_ME_KEY_16");
			user.Password = cryptoHelper.Encrypt(password);
			await busContext.InsertAsync(user);
			return IdentityResult.Success;
		}
		/// <summary>
		/// 创建用户
		/// </summary>
		/// <param name="user">用户</param>
		/// <param name="password">用户密码</param>
		/// <returns></returns>
		public IdentityResult Create(User user, string password) {
			// Synchronous counterpart of CreateAsync that sets the same two password fields.
			var PasswordHash = Crypto.HashPassword(password);
			user.PasswordHash = PasswordHash;
			CryptoHelper cryptoHelper = new CryptoHelper("CHANGE_ME_KEY_16");
			user.Password = cryptoHelper.Encrypt(password);
			busContext.Insert(user);
			return IdentityResult.Success;
		}

		/// <summary>
		/// 删除用户
		/// </summary>
		public async Task<IdentityResult> DeleteAsync(User user) {
			await busContext.DeleteAsync(user);
			return IdentityResult.Success;
		}

		/// <summary>
		/// 更新用户
		/// </summary>
		public async Task<IdentityResult> UpdateAsync(User user) {
			//这里采用全属性更新
			await busContext.UpdateAsync(user);
			return IdentityResult.Success;
		}
		/// <summary>
		/// 更新用户
		/// </summary>
		public IdentityResult Update(User user) {
			//这里采用全属性更新
			busContext.Update(user);
			return IdentityResult.Success;
		}
		/// <summary>
		/// 验证密码
		/// </summary>
		public bool CheckPasswordAsync(User user, string password) {
			bool result = false;
			// Only an exact Success result from the hash check counts, and any other verification
			// result returns false. The user must not be null.
			if (PasswordHasher.VerifyHashedPassword(user.PasswordHash, password) == Crypto.PasswordVerificationResult.Success) {
				result = true;
			}
			return result;
		}

		/// <summary>
		/// 密码登录
		/// </summary>
		public async Task<SignInStatus> PasswordSignInAsync(string userName, string password, bool isPersistent) {
			// An unknown user name and a wrong password both return Failure, so callers cannot
			// tell them apart.
			var user = await FindByNameAsync(userName).WithCurrentCulture();
			if (user == null) {
				return SignInStatus.Failure;
			}
			if (CheckPasswordAsync(user, password)) {
				// Writes the token to the current response headers, so this needs an active HTTP
				// context.
				CreateUserAuth(user, isPersistent);
				return SignInStatus.Success;
			}
			return SignInStatus.Failure;
		}

		/// <summary>
		/// 密码登录
		/// </summary>
		public SignInStatus PasswordSignIn(string userName, string password, bool isPersistent) {
			var user = FindByName(userName);
			if (user == null) {
				return SignInStatus.Failure;
			}
			if (CheckPasswordAsync(user, password)) {
				CreateUserAuth(user, isPersistent);
				return SignInStatus.Success;
			}
			return SignInStatus.Failure;
		}
		/// <summary>
		/// 直接登录
		/// </summary>
		public void SignIn(User user, bool isPersistent) {
			// Skips the password check entirely, so callers must already have authenticated the
			// user.
			CreateUserAuth(user, isPersistent);
		}
		/// <summary>
		/// 退出
		/// </summary>
		public void SignOut(UserIdentity user) {
			// A null identity is ignored. Otherwise the Redis session for its token is removed,
			// after which TokenHandler treats that token as expired.
			if (user != null) {
				//取消Redis中的会话信息
				TokenHandler.CancelAuthAndCache(user.AccessToken);
			}
		}
		/// <summary>
		/// 重置密码
		/// </summary>
		/// <param name="user"></param>
		/// <param name="newPassword"></param>
		/// <returns></returns>
		public IdentityResult ResetPassword(User user, string newPassword) {
			busContext.TrackEntity(user);  //跟踪实体
			// Both password forms are replaced together so the hash and the encrypted copy
			// describe the same password.
			user.PasswordHash = Crypto.HashPassword(newPassword);
			CryptoHelper cryptoHelper = new CryptoHelper("CHANGE_ME_KEY_16");
			user.Password = cryptoHelper.Encrypt(newPassword);
			busContext.Update(user);
			return IdentityResult.Success;
		}
		/// <summary>
		/// 修改密码
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="oldPassword"></param>
		/// <param name="newPassword"></param>
		/// <returns></returns>
		public async Task<IdentityResult> ChangePasswordAsync(Guid? userId, string oldPassword, string newPassword) {
			var user = await FindByIdAsync(userId).WithCurrentCulture();
			if (user == null) {
				throw new Warning("The user does not exist.");
			} else {
				// The old password is verified first. The new one is then checked against the same
				// stored hash, so reusing the current password is rejected. Each failure throws a
				// Warning instead of returning a failed IdentityResult.
				if (CheckPasswordAsync(user, oldPassword)) {
					if (CheckPasswordAsync(user, newPassword)) {
						throw new Warning("Old and new passwords cannot be repeated.");
					} else {
						// Runs synchronously even though this method is async.
						ResetPassword(user, newPassword);
						return IdentityResult.Success;
					}
				} else {
					throw new Warning("The old password you entered is incorrect.");
				}
			}
		}

		public void CreateUserAuth(User user, bool isPersistent) {
			UserIdentity entity = new UserIdentity();
			// Copies the user's matching properties onto a UserIdentity before TokenHandler stamps
			// it with the token and expiry.
			user.MapTo(entity);
			// The returned identity carries AccessToken. The response then exposes the
			// Authorization header to cross-origin browser scripts and sets it to that token.
			entity = TokenHandler.CreateAuth(entity, isPersistent);
			//暴露Authorization
			HttpContextBase.Current.Response.Headers.Add("Access-Control-Expose-Headers", "Authorization");
			//header添加Authorization
			HttpContextBase.Current.Response.Headers.Add("Authorization", entity.AccessToken);
		}
	}
}
