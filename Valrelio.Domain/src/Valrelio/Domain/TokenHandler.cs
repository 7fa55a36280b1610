/*
 * Issues and checks access tokens backed by Redis session entries in database 2. CreateAuth
 * encodes the user ID, an expiry and a three-digit random value into a token, then caches the user
 * identity under "userguid:random" for the same span. The validation, lookup and cancel methods
 * decode a token back into those parts, rebuild the same key, and read or remove the entry. A
 * token therefore stays usable only while its encoded expiry is in the future and its cache entry
 * exists.
 */
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.Util;
using System;
using static TALVARIO.Util.Crypto;

namespace Valrelio.Domain {
	public static class TokenHandler {
		#region 
		const int dbIndex = 2;
		/// <summary>
		/// 创建Token信息，创建Redis信息
		/// </summary>
		/// <param name="user"></param>
		/// <param name="isPersistent"></param>
		/// <param name="cacheMinutes">缓存时间（分钟）</param>
		public static UserIdentity CreateAuth(UserIdentity user, bool isPersistent = false, int cacheMinutes = 1440) {
			Guid userGuid = user.UserID.ToGuid();

			//创建访问Token
			DateTime tokenExpireTime = DateTime.Now.AddMinutes(isPersistent ? cacheMinutes * 7 : cacheMinutes);
			// Next(100, 999) returns 100 to 998, always three digits. The value goes into both the
			// token and the Redis key, so one user can hold several sessions at once.
			string randomStr = new Random().Next(100, 999).ToString();

			string token = TokenHelper.Encode(user.UserID, tokenExpireTime, randomStr);

			//保存Redis
			user.AccessToken = token;
			user.TokenExpiredDate = tokenExpireTime;
			CacheUserAccount(userGuid.ToString().ToLower(), user, randomStr, isPersistent ? cacheMinutes * 7 : cacheMinutes);
			return user;
		}

		/// <summary>
		/// 存储用户会话缓存
		/// </summary>
		/// <param name="userGuid">用户GUID</param>
		/// <param name="cacheMinutes">保持时间（分钟）</param>
		private static void CacheUserAccount(string userGuid, UserIdentity user, string random, int cacheMinutes) {
			//生成redisKey
			string redisCacheKey = CreateTokenRedisKey(userGuid, random);
			var cacheTime = TimeSpan.FromMinutes(cacheMinutes);
			RedisHelper.Set(redisCacheKey, user, false, dbIndex, cacheTime);
		}
		/// <summary>
		/// 生成Redis唯一key
		/// </summary>
		/// <returns></returns>
		private static string CreateTokenRedisKey(string userGuid, string random) {
			// Callers here pass a non-empty random value; the fallback applies only to an empty
			// one. The key is lowercased, so a user GUID in capitals with random "417" becomes its
			// lowercase form followed by ":417".
			random = (string.IsNullOrEmpty(random) ? new Random().Next(100, 999).ToString() : random);
			return userGuid.ToLower() + ":" + random;
		}
		/// <summary>
		/// 获取缓存信息
		/// </summary>
		/// <returns></returns>
		public static UserIdentity GetCacheUserAccount(string redisKey) {
			UserIdentity user = null;
			// Returns null when the key is absent or its cache time has run out.
			if (RedisHelper.Exists(redisKey, dbIndex)) {
				user = RedisHelper.Get<UserIdentity>(redisKey, dbIndex);
			}
			return user;
		}

		/// <summary>
		/// 对Token进行解码
		/// </summary>
		/// <param name="token"></param>
		private static string DecodeToken(string token) {
			//对URL标记符号进行替换
			token = CommonUtils.UrlDecodeReplace(token);
			return token;
		}

		/// <summary>
		/// True means the token is unusable: its encoded expiry has passed, no session is cached,
		/// the cached session holds a different token, or the cached expiry has passed.
		/// </summary>
		public static bool ValidateTokenExpired(string token) {
			token = DecodeToken(token);

			//解析token
			(string userGuid, DateTime tokenExpiredDate, string random) = TokenHelper.Decode(token);

			//token过期直接返回
			if (tokenExpiredDate < DateTime.Now) {
				return true;
			}

			// Without a random part the key is just the lowercased user GUID.
			string redisKey = userGuid.ToLower();
			if ((!string.IsNullOrEmpty(random))) {
				redisKey = CreateTokenRedisKey(userGuid.ToString().ToLower(), random.ToString().ToLower());
			}
			UserIdentity user = TokenHandler.GetCacheUserAccount(redisKey);

			// A session whose stored token differs from the presented one is treated as expired.
			if (user == null || user.AccessToken != token) {
				return true;
			}
			if (user.TokenExpiredDate != null && user.TokenExpiredDate.Value <= DateTime.Now) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns the user GUID encoded in the token without checking expiry or the cache; null or
		/// empty input returns null.
		/// </summary>
		public static string GetUserGuidByAuth(string token) {
			if (!string.IsNullOrEmpty(token)) {
				//解码token
				token = DecodeToken(token);
				var (userGuid, _, _) = TokenHelper.Decode(token);
				return userGuid;
			} else {
				return null;
			}
		}
		/// <summary>
		/// 获取用户Redis缓存信息
		/// </summary>
		/// <param name="token"></param>
		/// <returns></returns>
		public static UserIdentity GetUserInfoByAuth(string token) {
			//解码Token
			token = DecodeToken(token);
			//解析token
			(string userGuid, DateTime tokenExpiredDate, string random) = TokenHelper.Decode(token);
			//token过期直接返回
			if (tokenExpiredDate < DateTime.Now) {
				// An expired token returns null before Redis is read; otherwise the result is the
				// cached identity, or null if the session is gone.
				return null;
			}

			string strUserGuid = userGuid.ToString();
			string strRandom = random.ToString();
			string redisKey = strUserGuid;
			if ((!string.IsNullOrEmpty(strRandom))) {
				redisKey = CreateTokenRedisKey(strUserGuid, strRandom);
			}
			UserIdentity userinfo = TokenHandler.GetCacheUserAccount(redisKey);
			return userinfo;
		}

		/// <summary>
		/// 清除Token认证和缓存
		/// </summary>
		public static void CancelAuthAndCache(string token) {
			//解码Token
			token = DecodeToken(token);
			//解析token
			(string userGuid, DateTime tokenExpiredDate, string random) = TokenHelper.Decode(token);
			//清除会话状态
			string strUserGuid = userGuid.ToString();
			string strRandom = random.ToString();
			string redisKey = strUserGuid;
			if ((!string.IsNullOrEmpty(strRandom))) {
				redisKey = CreateTokenRedisKey(strUserGuid, strRandom);
			}
			// Removing the key ends the session at once, even when the token's encoded expiry is
			// still in the future.
			RedisHelper.Remove(redisKey, dbIndex);
		}
		/// <summary>
		/// 清除Token认证和缓存（根据用户ID）
		/// </summary>
		public static void CancelAuthAndCacheByPttern(Guid? userID) {
			// Removes each key the pattern lookup returns for the user's ID string, ending those
			// cached sessions in database 2.
			var keys = RedisHelper.GetKeysByPttern(userID.ToStringHasNull(), dbIndex);
			if (!keys.IsListEmpty()) {
				foreach (string key in keys) {
					//清除会话状态
					RedisHelper.Remove(key, dbIndex);
				}
			}

		}
		#endregion
	}
}
