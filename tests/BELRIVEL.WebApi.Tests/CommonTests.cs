/*
 * Checks the common endpoints: countries, currency conversion, handling charges, promotions, new
 * identifiers and company records. Most of these actions answer in plain text, so Get returns the
 * raw string and adds a Currency header only when asked; failures come back as JSON with a
 * message. All conversions go through CNY base rates, USD 7.1 and EUR 7.7, and the tests compute
 * their expected amounts from those two numbers. Tests that need an account sign one up through
 * the fixture, then read or change its User row directly with Scalar.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Npgsql;
using Xunit;
using static BELRIVEL.WebApi.Tests.ApiFixture;

namespace BELRIVEL.WebApi.Tests;

/// <summary>Countries, exchange rates, promotions, handling charges, identifiers, companies (base data: rates against CNY, HandlingCharge dictionary).</summary>
[Collection("api")]
public class CommonTests(ApiFixture api)
{
    async Task<string> Get(string url, string currency = null)
    {
        var client = api.Client();
        if (currency != null) client.DefaultRequestHeaders.Add("Currency", currency);
        return await client.GetStringAsync(url);
    }

    /// <summary>
    /// The charge comes back as plain decimal text, in the request currency.
    /// </summary>
    async Task<decimal> Charge(string method, decimal amount, string currency = null) => decimal.Parse(await Get($"/api/Common/CalcHandlingcharge?paymentMethod={method}&pendingAmount={amount}", currency));

    [Fact]
    public async Task GetCountryList_lists_enabled_countries_or_all()
    {
        var enabled = (JArray)await api.GetJson("/api/Common/GetCountryList");
        // onlyEnabled=false lifts the default filter that drops disabled countries.
        var all = ((JArray)await api.GetJson("/api/Common/GetCountryList?onlyEnabled=false")).Select(a => (string)a["regionValue"]).ToList();
        Assert.Equal("US", (string)enabled[0]["regionValue"]);                 // by SerialNo
        Assert.All(enabled, a => Assert.True((bool)a["isEnabled"]));
        // RU is disabled, so it appears only in the full list.
        Assert.DoesNotContain("RU", enabled.Select(a => (string)a["regionValue"]));
        Assert.Contains("RU", all);
    }

    [Fact]
    public async Task CalcExchangeRate_converts_through_the_CNY_base_both_ways()
    {
        async Task<decimal> Rate(string from, string to) => decimal.Parse(await Get($"/api/Common/CalcExchangeRate?fromCurrency={from}&toCurrency={to}"));
        Assert.Equal(7.1m, await Rate("USD", "CNY"));
        // CNY to USD is 1 / 7.1, which never terminates, so the product is rounded to ten places
        // before comparing.
        Assert.Equal(1m, Math.Round(await Rate("CNY", "USD") * 7.1m, 10));
        // A cross rate goes through CNY: USD to EUR is 7.1 / 7.7.
        Assert.Equal(Math.Round(7.1m / 7.7m, 10), Math.Round(await Rate("USD", "EUR"), 10));
        // Currency codes ignore case, so usd to USD gives exactly 1.
        Assert.Equal(1m, await Rate("usd", "USD"));
        // An unknown code on either side gives the same message, which names that code.
        Assert.Equal("未设置XYZ汇率", (string)(await api.GetJson("/api/Common/CalcExchangeRate?fromCurrency=XYZ&toCurrency=USD"))["message"]);
        Assert.Equal("未设置XYZ汇率", (string)(await api.GetJson("/api/Common/CalcExchangeRate?fromCurrency=USD&toCurrency=XYZ"))["message"]);
    }

    [Fact]
    public async Task CalcHandlingcharge_takes_percent_and_fixed_USD_fee_of_the_payment_method()
    {
        Assert.Equal(4.7m, await Charge("PayPal", 100));                                    // 4.4 % + 0.30 USD
        // In EUR the percent part stays 4.4 on 100, while the fixed 0.30 USD is converted: 4.4 +
        // 0.3 x 7.1 / 7.7 = 4.6766…, rounded to 4.68.
        Assert.Equal(Math.Round(4.4m + 0.3m * 7.1m / 7.7m, 2), await Charge("paypal", 100, "EUR"));
        Assert.Equal(3m, await Charge("CreditCard", 100));                                   // 3 %, no fixed fee
        // 25 x 7.1 = 177.5, with no percent part added for this method.
        Assert.Equal(177.5m, await Charge("WireTransfer", 100, "CNY"));                      // 25 USD in CNY
        // An unknown payment method gives no charge at all.
        Assert.Equal(0m, await Charge("Unknown", 100));
        // A zero amount skips the fixed 0.30 fee as well.
        Assert.Equal(0m, await Charge("PayPal", 0));
        Assert.Equal("未设置XYZ汇率", JToken.Parse(await Get("/api/Common/CalcHandlingcharge?paymentMethod=PayPal&pendingAmount=100", "XYZ"))["message"]);
    }

    [Fact]
    public async Task GetPromotionList_shows_running_enabled_promotions_in_the_current_currency()
    {
        // A unique name lets the test pick out only its own rows, since rows from earlier runs
        // stay in the table.
        var name = "promo-" + Guid.NewGuid().ToString("N");
        // Threshold far above any order, so orders of other tests get no allowance from these rows.
        const string insert = "insert into \"Promotion\" (\"ActivityName\", \"ActivityType\", \"EffectiveTime\", \"ExpirationTime\", \"MinCharge\", \"Deduction\", \"IsEnabled\", \"Description\") values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)";
        Scalar(insert, name, "1", DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1), 100000000m, 10m, true, "test");
        Scalar(insert, name + "-expired", "1", DateTime.Now.AddDays(-3), DateTime.Now.AddDays(-2), 100000000m, 10m, true, "test");
        Scalar(insert, name + "-disabled", "1", DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1), 100000000m, 10m, false, "test");
        // After filtering by the unique prefix, only the running, enabled row of the three may
        // remain.
        var list = JArray.Parse(await Get("/api/Common/GetPromotionList", "EUR")).Where(a => ((string)a["activityName"]).StartsWith(name)).ToList();
        var promo = Assert.Single(list);
        Assert.Equal(name, (string)promo["activityName"]);
        Assert.Equal(1, (int)promo["activityType"]);
        // Promotion amounts are converted from USD to EUR and rounded to two places: 10 x 7.1 /
        // 7.7 = 9.2207… gives 9.22.
        Assert.Equal(Math.Round(10 * 7.1m / 7.7m, 2), (decimal)promo["deduction"]);
        Assert.Equal(Math.Round(100000000 * 7.1m / 7.7m, 2), (decimal)promo["minCharge"]);
    }

    [Fact]
    public async Task GetTID_GetCID_GetUID_GetSID_give_a_new_identifier_each_call()
    {
        foreach (var action in new[] { "GetTID", "GetCID", "GetUID", "GetSID" })
        {
            var first = await Get("/api/Common/" + action);
            // Each identifier is 32 lower-case hex digits with no dashes.
            Assert.Matches(new Regex("^[0-9a-f]{32}$"), first);
            // Two calls in a row must give different values.
            Assert.NotEqual(first, await Get("/api/Common/" + action));
        }
    }

    [Fact]
    public async Task GetCompany_returns_the_company_or_nothing()
    {
        var (userName, _) = await api.SignedInUser();
        // Sign-up created the company, and the fixture named it Co plus the user name.
        var companyID = (Guid)Scalar("select \"CompanyID\" from \"User\" where \"UserName\" = @p0", userName);
        Assert.Equal("Co " + userName, (string)(await api.GetJson($"/api/Common/GetCompany?companyID={companyID}"))["companyName"]);
        // An unknown or missing company ID answers 204 with no body, not 404.
        Assert.Equal(HttpStatusCode.NoContent, (await api.Client().GetAsync($"/api/Common/GetCompany?companyID={Guid.NewGuid()}")).StatusCode);
        Assert.Equal(HttpStatusCode.NoContent, (await api.Client().GetAsync("/api/Common/GetCompany")).StatusCode);
    }

    [Fact]
    public async Task InitCompanyAndContact_gives_the_signed_in_user_a_company_and_contact()
    {
        var (userName, token) = await api.SignedInUser();
        var companyID = (Guid)Scalar("select \"CompanyID\" from \"User\" where \"UserName\" = @p0", userName);
        // An account that already has a company gets that existing company ID back.
        Assert.Equal(companyID.ToString(), (string)(await api.PostJson("/api/Common/InitCompanyAndContact", new { }, token))["companyID"]);

        // Clearing both links makes the next call create a new company and contact.
        Scalar("update \"User\" set \"CompanyID\" = null, \"ContactID\" = null where \"UserName\" = @p0", userName);
        var company = await api.PostJson("/api/Common/InitCompanyAndContact", new { }, token);
        Assert.Equal((Guid)Scalar("select \"CompanyID\" from \"User\" where \"UserName\" = @p0", userName), (Guid)company["companyID"]);
        // The new contact is tied to the user by both ContactID and CompanyID, and it takes the
        // user name as its email.
        Assert.Equal(userName, Scalar("select c.\"Email\" from \"Contact\" c join \"User\" u on u.\"ContactID\" = c.\"ContactID\" and u.\"CompanyID\" = c.\"CompanyID\" where u.\"UserName\" = @p0", userName));

        // Without a token the answer is a JSON message asking the caller to sign in.
        Assert.Equal("Please sign in first.", (string)(await api.PostJson("/api/Common/InitCompanyAndContact", new { }))["message"]);
    }
}
