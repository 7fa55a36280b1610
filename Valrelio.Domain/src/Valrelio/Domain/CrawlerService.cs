/*
 * Decides per request whether a visitor may proceed, returning one of the status codes below or
 * null, and records a passed human verification for an IP. CheckAccessPermission runs its checks
 * in a fixed order (blacklisted session, listed crawler IP, claimed Googlebot, daily visit cap,
 * five-day verification threshold), and the first check that fails decides the result. Redis holds
 * the per-day visit counters under IPVisits:yyyyMMdd:ip and the SiteVerified:ip flag, which
 * ExecuteSiteVerify writes and CheckAccessPermission reads. Both public methods query the Crawler
 * table, which AddCrawler extends when AutoAddCrawler is on.
 */
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using TALVARIO.DB;
using TALVARIO.Util;
using Valrelio.Entity;

namespace Valrelio.Domain
{
    /// <summary>
    /// 爬虫访问控制与人机验证。单例：数据库上下文每次调用从当前请求取得
    /// </summary>
    public class CrawlerService
    {
        /// <summary>
        /// 黑名单会话、爬虫IP或伪造的搜索引擎爬虫
        /// </summary>
        public const int Forbidden = 403;
        /// <summary>
        /// 超过单IP每日访问上限
        /// </summary>
        public const int TooManyVisits = 429;
        /// <summary>
        /// 近5天访问次数超过验证阈值且未通过人机验证
        /// </summary>
        public const int NeedVerify = 401;

        /// <summary>
        /// One static client is shared by every ExecuteSiteVerify call instead of being created per
        /// request.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// 访问权限验证，返回错误码，可访问时返回null
        /// </summary>
        /// <param name="url">访问地址</param>
        /// <param name="sid">会话标识</param>
        /// <param name="ip">访问者IP，为空时取请求IP</param>
        /// <param name="verify">是否需要按验证阈值检查人机验证</param>
        public async Task<int?> CheckAccessPermission(string url, string sid, string ip, bool verify)
        {
            var context = HttpContextBase.Current;
            var db = context.RequestServices.GetRequiredService<BusContext>();
            if (ip.IsEmpty())
            {
                ip = IPHelper.GetTrueIP();
            }
            var userAgent = context.Request.Headers["User-Agent"].ToString();
            var setting = context.RequestServices.GetRequiredService<DataAccessor>().GetSetting();

            if (sid.IsNotEmpty())
            {
                // The cached Redis list is used when present; otherwise every session is read from
                // the database, and that result is not written back to Redis here.
                var blackSessions = RedisHelper.Exists("BlackSession") ? RedisHelper.Get<List<string>>("BlackSession") : db.Query<BlackSession>().Select(a => a.Session).ToList();
                if (blackSessions.Contains(sid))
                {
                    return Forbidden;
                }
            }
            // This runs before the Googlebot branch, so a listed IP is refused even if its user
            // agent claims to be Googlebot.
            if (await db.Query<Crawler>().FirstOrDefaultAsync(a => a.IP == ip) != null)
            {
                return Forbidden;
            }
            // The match is a case-insensitive substring test. Requests that match return from this
            // branch, so they are never counted toward the daily cap or asked for verification.
            if (userAgent.ToLower().Contains("googlebot"))
            {
                // When VerifyBot is off, any request whose user agent matches passes without a DNS
                // check.
                if (setting.VerifyBot.ToBooleanHasNull() && !await IsGooglebot(ip))
                {
                    if (setting.AutoAddCrawler.ToBooleanHasNull())
                    {
                        await AddCrawler(db, ip, userAgent, "VerifyBot " + url);
                    }
                    return Forbidden;
                }
                return null;
            }

            var today = DateTime.Now.Date;
            var visitKey = "IPVisits:" + today.ToString("yyyyMMdd") + ":" + ip;
            // The counter is raised before the cap is checked, so refused requests still count.
            // The five-day expiry keeps just the days the loop below reads.
            var visits = (RedisHelper.Exists(visitKey) ? RedisHelper.Get<int>(visitKey) : 0) + 1;
            RedisHelper.Set(visitKey, visits, false, -1, TimeSpan.FromDays(5));
            // A cap of zero or less disables this check. With a cap of 100, the 101st visit of the
            // day gives visits = 101 and returns 429.
            if (setting.MaxVisitsPerIPDay.ToInt32() > 0 && visits > setting.MaxVisitsPerIPDay.ToInt32())
            {
                if (setting.AutoAddCrawler.ToBooleanHasNull())
                {
                    await AddCrawler(db, ip, userAgent, "MaxVisitsPerIPDay " + url);
                }
                return TooManyVisits;
            }

            // IPs holding a SiteVerified flag skip this check, as do calls with verify false or a
            // threshold of zero or less.
            if (verify && setting.AccessVerifyThreshold.ToInt32() > 0 && !RedisHelper.Exists("SiteVerified:" + ip))
            {
                var total = 0;
                // This sums today and the four previous days, and today's count already includes
                // this request. With a threshold of 50 and daily counts 10, 20, 15, 5 and 1, the
                // total is 51 and the result is 401.
                for (int i = 0; i < 5; i++)
                {
                    var key = "IPVisits:" + today.AddDays(-i).ToString("yyyyMMdd") + ":" + ip;
                    total += RedisHelper.Exists(key) ? RedisHelper.Get<int>(key) : 0;
                }
                if (total > setting.AccessVerifyThreshold.ToInt32())
                {
                    return NeedVerify;
                }
            }
            return null;
        }

        /// <summary>
        /// 人机验证：把令牌提交给验证服务(SiteVerify:Url，密钥SiteVerify:Secret)。
        /// 通过后该IP 5天内免验证；IsBlack表示该IP在爬虫名单中
        /// </summary>
        public async Task<SiteVerifyRes> ExecuteSiteVerify(string token)
        {
            var context = HttpContextBase.Current;
            var ip = IPHelper.GetTrueIP();
            var param = new SiteVerifyParam
            {
                secret = Globals.Configuration["SiteVerify:Secret"],
                response = token,
                remoteip = ip
            };
            // Missing tokens are sent as an empty response field.
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { nameof(param.secret), param.secret },
                { nameof(param.response), param.response ?? "" },
                { nameof(param.remoteip), param.remoteip }
            });
            var response = await httpClient.PostAsync(Globals.Configuration["SiteVerify:Url"], form);
            var result = JsonConvert.DeserializeObject<SiteVerifyRes>(await response.Content.ReadAsStringAsync());
            var db = context.RequestServices.GetRequiredService<BusContext>();
            // IsBlack is set whether or not the verification service reported success.
            result.IsBlack = await db.Query<Crawler>().FirstOrDefaultAsync(a => a.IP == ip) != null;
            if (result.Success && !result.IsBlack)
            {
                // The flag expires after five days, the same window the visit counters cover.
                RedisHelper.Set("SiteVerified:" + ip, 1, false, -1, TimeSpan.FromDays(5));
            }
            return result;
        }

        /// <summary>
        /// Google的验证方法：IP反查主机名属于googlebot.com/google.com，且主机名正查含该IP
        /// </summary>
        private static async Task<bool> IsGooglebot(string ip)
        {
            try
            {
                // The reverse lookup result is lowercased so the suffix comparison ignores case.
                // The forward lookup then has to resolve back to the same address.
                var host = (await Dns.GetHostEntryAsync(ip)).HostName.ToLower();
                if (!host.EndsWith(".googlebot.com") && !host.EndsWith(".google.com"))
                {
                    return false;
                }
                var addresses = await Dns.GetHostAddressesAsync(host);
                return addresses.Any(a => a.Equals(IPAddress.Parse(ip)));
            }
            catch (Exception)
            {
                // Any DNS failure or unparsable IP counts as not Googlebot, which leads the caller
                // to Forbidden when VerifyBot is on.
                return false;
            }
        }

        /// <summary>
        /// 加入爬虫名单（调用前已确认该IP不在名单中）
        /// </summary>
        private static async Task AddCrawler(BusContext db, string ip, string userAgent, string remark)
        {
            // No duplicate check is made here. Both callers reach this only after the Crawler
            // lookup for the IP returned nothing.
            await db.InsertAsync(new Crawler
            {
                ID = Guid.NewGuid(),
                IP = ip,
                UserAgent = userAgent,
                Remark = remark,
                CreateTime = DateTime.Now
            });
        }
    }
}
