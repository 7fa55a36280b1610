/*
 * Issues and checks Redis-backed login tokens. CreateAuth encodes the user ID, an expiry time and
 * a random code into a token, then caches the UserIdentity under "userguid:random" for the same
 * lifetime. Validation, lookup and single cancel URL-decode the token and decode it with
 * TokenHelper. They rebuild that key from the user ID and random code, then read or delete the
 * cached entry. The pattern cancel deletes every key that starts with a user ID.
 */
using System;
using System.Security.Cryptography;
using TALVARIO.Util;
using BELRIVEL.Entity;
using TALVARIO.DB;

namespace BELRIVEL.Domain
{
    /// <summary>
    /// token处理类
    /// </summary>
    public static class TokenHandler
    {
        /// <summary>
        /// token保存在redis的指定库
        /// </summary>
        private const int dbIndex = 2;
        /// <summary>
        /// 创建身份认证token,
        /// 包含：UserID,有效时间,随机码
        /// </summary>
        /// <param name="user"></param>
        /// <param name="isPersistent">是否保存授权(默认缓存7天)</param>
        /// <param name="cacheMinutes">自定义缓存时间(单位 分钟)</param>
        public static UserIdentity CreateAuth(UserIdentity user, bool isPersistent = false, int cacheMinutes = 1440)
        {
            Guid userGuid = user.UserID.ToGuid();
            // With the defaults the lifetime is 1440 minutes. With isPersistent it is 1440 × 7 =
            // 10080 minutes, or seven days, and the same figure sets the Redis expiry below.
            DateTime valideTime = DateTime.Now.AddMinutes(isPersistent ? cacheMinutes * 7 : cacheMinutes);
            // A fresh random code per login gives each session its own cache key, so one user can
            // hold several valid tokens at once.
            string random = CreateRandomCode();
            string token = TokenHelper.Encode(user.UserID, valideTime, random);
            // The token and expiry are written onto the user before caching, so the cached copy
            // holds the token that ValidateTokenExpired compares against.
            user.AccessToken = token;
            user.TokenExpiredDate = valideTime;

            //缓存用户账户信息,key-value形式，Key:[用户Guid:随机码],value:登录账户信息
            CacheUserAccount(userGuid.ToString().ToLower(), user, random, isPersistent ? cacheMinutes * 7 : cacheMinutes);
            return user;
        }

        /// <summary>
        /// 缓存用户账户信息
        /// 
        /// 缓存key:[userId:随机数],value:返回的UserAccount对象
        /// </summary>
        /// <param name="userGuid"></param>
        /// <param name="user"></param>
        /// <param name="random"></param>
        private static void CacheUserAccount(string userGuid, UserIdentity user, string random, int cacheMinutes)
        {
            string redisKey = CreateTokenRedisKey(userGuid, random);
            TimeSpan expireFromNow = TimeSpan.FromMinutes(cacheMinutes);
            RedisCacheUtil.Set(redisKey, user,expireFromNow);
        }

        /// <summary>
        /// 构造用户账户在缓存中的键，规则:[用户Guid:随机码]
        /// </summary>
        /// <param name="userGuid">用户Guid</param>
        /// <param name="random">缓存键随机码</param>
        /// <returns></returns>
        private static string CreateTokenRedisKey(string userGuid, string random)
        {
            //随机码为空，则动态生成
            random = string.IsNullOrEmpty(random) ? CreateRandomCode() : random;
            // Keys are lower-cased, so an upper-case Guid and a random code such as "9f…" give
            // "guid-in-lowercase:9f…".
            return userGuid.ToLower() + ":" + random;
        }

        /// <summary>
        /// 生成随机码
        /// </summary>
        private static string CreateRandomCode()
        {
            // Sixteen bytes from the cryptographic generator become 32 lowercase hex characters.
            return Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
        }

        /// <summary>
        /// 根据缓存key获取缓存中的用户账号信息，缓存中不存在则返回null
        /// </summary>
        /// <param name="redisKey">The redis key.</param>
        public static UserIdentity GetCacheUserAccount(string redisKey)
        {
            return RedisCacheUtil.Get<UserIdentity>(redisKey);
        }

        /// <summary>
        /// 解码Token
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private static string DecodeToken(string token)
        {
            return CommonUtils.UrlDecodeReplace(token);
        }

        /// <summary>
        /// 验证token是否过期
        /// </summary>
        /// <param name="token">token值,前端传入,</param>
        /// <returns>true表示已过期,false表示可用</returns>
        public static bool ValidateTokenExpired(string token)
        {
            token = DecodeToken(token);
            var userInfo = TokenHelper.Decode(token);

            //检查token是否过期
            if (userInfo.Item2 < DateTime.Now)
            {
                //过期，返回true
                return true;
            }

            //从缓存中获取账户信息，如果不存在或者缓存中的token与当前token
            //不一致则返回错误
            string userGuid = userInfo.Item1.ToString().ToLower();
            // A token with no random part is looked up under the bare lower-cased user ID.
            if (!string.IsNullOrEmpty(userInfo.Item3))
                userGuid = CreateTokenRedisKey(userInfo.Item1.ToString().ToLower(), userInfo.Item3.ToString().ToLower());
            var userAccount = GetCacheUserAccount(userGuid);
            // A token that decodes correctly but differs from the one stored at login is reported
            // as expired, as is one whose cache entry is gone.
            if (userAccount == null || userAccount.AccessToken != token)
            {
                return true;
            }
            // The cached expiry is checked too. Here a time equal to now counts as expired, while
            // the token's own check uses strict less-than.
            if (userAccount.TokenExpiredDate <= DateTime.Now)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 根据token获取用户UserID
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public static string GetUserGuidByAuth(string token)
        {
            // Null or empty input returns null. Otherwise the user ID is returned without checking
            // expiry or the cache.
            if (!string.IsNullOrEmpty(token))
            {
                token = DecodeToken(token);
                var userInfo = TokenHelper.Decode(token);
                return userInfo.Item1;
            }
            return null;
        }

        /// <summary>
        /// 根据token获取用户信息
        /// </summary>
        public static UserIdentity GetUserInfoByAuth(string token)
        {
            token = DecodeToken(token);

            var userInfo = TokenHelper.Decode(token);

            //检查token是否过期
            if (userInfo.Item2 < DateTime.Now)
            {
                //token已过期
                return null;
            }

            //在缓存中获取账户信息
            var userGuid = userInfo.Item1.ToString();
            // Unlike ValidateTokenExpired, the user ID is not lower-cased when the token has no
            // random part. CreateTokenRedisKey lower-cases it only when a random part exists.
            var random = userInfo.Item3.ToString();
            string userGuidKey = userGuid;
            if (!string.IsNullOrEmpty(random))
                userGuidKey = CreateTokenRedisKey(userGuid, random);

            //根据缓存Key获取账户信息
            var userAccount = GetCacheUserAccount(userGuidKey);
            // Returns null when the entry is missing, without comparing the cached AccessToken to
            // this token.
            return userAccount;
        }

        /// <summary>
        /// 取消用户授权，包括清空该用户占用的缓存数据
        /// 
        /// 从token中解析出userGuid及随机数，
        /// 根据userGuid及随机数组成缓存key，
        /// 然后删除该key缓存数据
        /// </summary>
        /// <param name="token">用户授权的token</param>
        public static void CancelAuthAndCache(string token)
        {
            token = DecodeToken(token);

            //解析token
            var userInfo = TokenHelper.Decode(token);
            var userGuid = userInfo.Item1.ToString();
            var random = userInfo.Item3.ToString();

            //构建缓存Key
            string userGuidKey = userGuid;
            // Builds the same key as the lookups, so only the session behind this one token is
            // removed.
            if (!string.IsNullOrEmpty(random))
                userGuidKey = CreateTokenRedisKey(userGuid, random);

            //移除缓存中保存的账户信息
            RedisCacheUtil.Delete(userGuidKey);
        }

        public static void CancelAuthAndCacheByPttern(Guid? userID)
        {
            // Removes every entry whose key starts with the user ID, which ends all of that user's
            // sessions, not just one.
            var keys = RedisCacheUtil.GetKeysByPattern(userID.ToStringHasNull() + "*", 1000);
            if (!keys.IsListEmpty())
            {
                foreach (var key in keys)
                {
                    RedisCacheUtil.Delete(key);
                }
            }
        }
    }
}
