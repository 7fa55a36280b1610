/*
 * Integration tests drive the crawler-control and logging endpoints over HTTP and check the
 * results in the responses and directly in the database through Scalar. Each test makes a fresh
 * visitor with its own random 10.x.y.z address in X-Forwarded-For, so per-IP counters and crawler
 * listings from other tests don't leak in. Check returns the endpoint's error code as text, empty
 * when access is granted. SiteVerify posts a token, and the tests expect tokens beginning "pass-"
 * to succeed and "fail-" to fail. The VerifyBot test changes the Setting cached in Redis and
 * resets the flag in a finally block.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Npgsql;
using TALVARIO.Util;
using Valrelio.Domain;
using Valrelio.Entity;
using Valrelio.Entity.Dtos.OutputDtos;
using Xunit;
using static BELRIVEL.WebApi.Tests.ApiFixture;

namespace BELRIVEL.WebApi.Tests;

/// <summary>Crawler access checks (visitors told apart by X-Forwarded-For, as IPHelper.GetTrueIP reads it), site verification, client-side logs.</summary>
[Collection("api")]
public class CrawlerLogTests(ApiFixture api)
{
    /// <summary>
    /// Random private address built from GUID bytes: the last octet is b[2] % 250 + 1, so it falls
    /// between 1 and 250 and is never 0 (byte 255 gives 6, byte 0 gives 1).
    /// </summary>
    static string NewIP() { var b = Guid.NewGuid().ToByteArray(); return $"10.{b[0]}.{b[1]}.{b[2] % 250 + 1}"; }

    /// <summary>
    /// Each call makes a new client whose X-Forwarded-For header sets the IP the server sees; the
    /// user agent defaults to a plain browser string, and the Googlebot test passes its own.
    /// </summary>
    HttpClient Visitor(string ip, string userAgent = "Mozilla/5.0")
    {
        var client = api.Client();
        client.DefaultRequestHeaders.Add("X-Forwarded-For", ip);
        client.DefaultRequestHeaders.UserAgent.ParseAdd(userAgent);
        return client;
    }

    /// <summary>The error code, "" when access is granted.</summary>
    static async Task<string> Check(HttpClient visitor, string query = "") => await visitor.GetStringAsync("/api/Crawler/CheckAccessPermission?url=/product/1" + query);

    /// <summary>
    /// A null token sends no query string at all, which the service answers with
    /// missing-input-response; the answer is read back as JSON.
    /// </summary>
    static async Task<JToken> SiteVerify(HttpClient visitor, string token) => await ApiFixture.Json(await visitor.PostAsync("/api/Crawler/ExecuteSiteVerify" + (token == null ? "" : "?token=" + token), null));

    /// <summary>
    /// Reads one column of the first Setting row; the name goes into a quoted identifier, and the
    /// cast to int fails if the column holds another type.
    /// </summary>
    static int Setting(string column) => (int)Scalar($"select \"{column}\" from \"Setting\" limit 1");

    [Fact]
    public async Task CheckAccessPermission_lets_new_visitors_in_and_forbids_listed_crawlers()
    {
        Assert.Equal("", await Check(Visitor(NewIP())));
        var crawler = NewIP();
        // Listing the IP directly in CrawlerList is enough for the next check from that IP to be
        // refused with 403.
        Scalar("insert into \"CrawlerList\" (\"ID\", \"IP\", \"CreateTime\") values (@p0, @p1, now())", Guid.NewGuid(), crawler);
        Assert.Equal("403", await Check(Visitor(crawler)));
    }

    [Fact]
    public async Task CheckAccessPermission_forbids_black_listed_sessions()
    {
        var sid = "sid-" + Guid.NewGuid().ToString("N");
        Scalar("insert into \"BlackSession\" (\"ID\", \"Session\", \"CreateTime\") values (@p0, @p1, now())", Guid.NewGuid(), sid);
        // RedisService is resolved from a fresh scope, which the using block disposes.
        using (var scope = api.Services.CreateScope())
        {
            scope.ServiceProvider.GetRequiredService<RedisService>().CacheBlackSession(true);   // as the admin's save does
        }
        var visitor = Visitor(NewIP());
        // Only the listed session is refused; a different sid from the same IP still gets in.
        Assert.Equal("403", await Check(visitor, "&sid=" + sid));
        Assert.Equal("", await Check(visitor, "&sid=other-" + sid));
    }

    [Fact]
    public async Task Daily_visit_limit_answers_429_and_lists_the_IP_as_crawler()
    {
        var ip = NewIP();
        var visitor = Visitor(ip);
        // Setting is re-read on each pass; with a limit of N, visits 1 to N pass and visit N+1 is
        // answered 429.
        for (var i = 0; i < Setting("MaxVisitsPerIPDay"); i++)
        {
            Assert.Equal("", await Check(visitor));
        }
        Assert.Equal("429", await Check(visitor));
        // Going over the limit also lists the IP with a remark beginning with the setting's name,
        // so later checks give 403 and site verification reports isBlack even for a passing token.
        Assert.StartsWith("MaxVisitsPerIPDay", (string)Scalar("select \"Remark\" from \"CrawlerList\" where \"IP\" = @p0", ip));
        Assert.Equal("403", await Check(visitor));
        Assert.True((bool)(await SiteVerify(visitor, "pass-" + Guid.NewGuid()))["isBlack"]);
    }

    [Fact]
    public async Task Frequent_visitor_must_pass_site_verification()
    {
        var visitor = Visitor(NewIP());
        for (var i = 0; i < Setting("AccessVerifyThreshold"); i++)
        {
            Assert.Equal("", await Check(visitor));
        }
        // Reaching the threshold doesn't block by itself: only checks sent with verify=true are
        // refused with 401.
        Assert.Equal("", await Check(visitor));                      // not asked to verify
        Assert.Equal("401", await Check(visitor, "&verify=true"));
        // A failed verification leaves the visitor blocked; only a passing one lets the
        // verify=true check through.
        Assert.False((bool)(await SiteVerify(visitor, "fail-" + Guid.NewGuid()))["success"]);
        Assert.Equal("401", await Check(visitor, "&verify=true"));
        Assert.True((bool)(await SiteVerify(visitor, "pass-" + Guid.NewGuid()))["success"]);
        Assert.Equal("", await Check(visitor, "&verify=true"));
    }

    [Fact]
    public async Task ExecuteSiteVerify_returns_the_verify_services_answer()
    {
        var visitor = Visitor(NewIP());
        var token = "pass-" + Guid.NewGuid();
        var passed = await SiteVerify(visitor, token);
        Assert.True((bool)passed["success"]);
        Assert.False((bool)passed["isBlack"]);
        // Reusing a token that already passed is answered timeout-or-duplicate.
        Assert.Equal("timeout-or-duplicate", (string)(await SiteVerify(visitor, token))["error-codes"][0]);
        Assert.Equal("missing-input-response", (string)(await SiteVerify(visitor, null))["error-codes"][0]);
    }

    [Fact]
    public async Task Claimed_Googlebot_is_checked_only_when_VerifyBot_is_set()
    {
        // the check looks the IP up in reverse: loopback is answered from /etc/hosts, so no query leaves the machine
        var ip = "127.0.0.1";
        // Removes any listing of loopback left by an earlier run, so the first check can't be
        // refused for that reason.
        Scalar("delete from \"CrawlerList\" where \"IP\" = @p0", ip);
        // With VerifyBot off, a visitor claiming to be Googlebot is let in like any other.
        Assert.Equal("", await Check(Visitor(ip, "Mozilla/5.0 (compatible; Googlebot/2.1)")));
        // The test changes the Setting cached in Redis under the key Setting and expects the next
        // check to see the change.
        var setting = RedisHelper.Get<Setting>("Setting");
        try
        {
            setting.VerifyBot = true;
            RedisHelper.Set("Setting", setting);
            Assert.Equal("403", await Check(Visitor(ip, "Mozilla/5.0 (compatible; Googlebot/2.1)")));
            // The failed claim lists the IP with a remark beginning VerifyBot.
            Assert.StartsWith("VerifyBot", (string)Scalar("select \"Remark\" from \"CrawlerList\" where \"IP\" = @p0", ip));
        }
        finally
        {
            // Runs even when an assertion fails, so other tests in the collection don't see
            // VerifyBot on; it writes false rather than a saved earlier value.
            setting.VerifyBot = false;
            RedisHelper.Set("Setting", setting);
        }
    }

    [Fact]
    public async Task LogClientSideError_records_the_error_for_the_log_readers()
    {
        var message = "client-error-" + Guid.NewGuid().ToString("N");
        // Success answers an empty body; the unique message lets the log query below find exactly
        // this entry.
        var response = await api.Client().PostAsync("/api/Log/LogClientSideError", ApiFixture.Body(new { TimeStamp = DateTime.Now, Message = message, Exception = "TypeError: x is undefined", Argument = "a=1", RequestUrl = "/product/1", Level = 3 }));
        Assert.Equal("", await response.Content.ReadAsStringAsync());
        using (var scope = api.Services.CreateScope())
        {
            var log = Assert.Single(scope.ServiceProvider.GetRequiredService<LogService>().GetClientSideErrorLogListPage(new ClientSideErrorLogQueryViewModel { Message = message }).ResultList);
            // The numeric level 3 sent above is expected to be read back as WARN.
            Assert.Equal(("WARN", "TypeError: x is undefined", "/product/1"), (log.Level, log.Exception, log.RequestUrl));
        }
        // An empty JSON body is rejected, with the reason in the message of the JSON answer.
        var empty = await api.Client().PostAsync("/api/Log/LogClientSideError", new StringContent("", System.Text.Encoding.UTF8, "application/json"));
        Assert.Equal("A non-empty request body is required.", (string)(await ApiFixture.Json(empty))["message"]);
    }

    [Fact]
    public async Task E3DClickRecord_records_the_click_with_the_visitors_IP()
    {
        var ip = NewIP();
        var url = "/product/" + Guid.NewGuid().ToString("N");
        // The response isn't checked; the stored row's IP must match the forwarded header, and the
        // random URL narrows the lookup to this click.
        await Visitor(ip).PostAsync("/api/Log/E3DClickRecord", ApiFixture.Body(new { Has3DModel = true, URL = url }));
        Assert.Equal(ip, Scalar("select \"IP\" from \"E3DClickRecord\" where \"URL\" = @p0 and \"Has3DModel\"", url));
    }
}
