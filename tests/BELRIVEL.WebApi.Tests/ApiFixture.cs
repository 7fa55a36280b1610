using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Npgsql;
using Xunit;

namespace BELRIVEL.WebApi.Tests;

/// <summary>One start of the real program (Program.Main) shared by all tests, against the services that .ci/run starts.</summary>
public class ApiFixture : WebApplicationFactory<Program>
{
    // Program also has CreateHostBuilder (the Startup path), which the factory would otherwise prefer to Program.Main
    protected override Microsoft.Extensions.Hosting.IHostBuilder CreateHostBuilder() => null;

    public static readonly string Db = Environment.GetEnvironmentVariable("ConnectionStrings__BusConnection") ?? "Host=127.0.0.1;Port=5432;Database=belrivel;Username=belrivel;Password=belrivel";

    public HttpClient Client(string token = null)
    {
        var client = CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        if (token != null) client.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", token);
        return client;
    }

    public static StringContent Body(object value) => new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");

    public static async Task<JToken> Json(HttpResponseMessage response)
    {
        var text = await response.Content.ReadAsStringAsync();
        return string.IsNullOrEmpty(text) ? JValue.CreateNull() : JToken.Parse(text);
    }

    public async Task<JToken> GetJson(string url, string token = null) => await Json(await Client(token).GetAsync(url));

    public async Task<JToken> PostJson(string url, object body, string token = null) => await Json(await Client(token).PostAsync(url, Body(body)));

    /// <summary>Runs one SQL statement with parameters @p0, @p1, … and returns the first value.</summary>
    public static object Scalar(string sql, params object[] args)
    {
        using var conn = new NpgsqlConnection(Db);
        conn.Open();
        using var cmd = new NpgsqlCommand(sql, conn);
        for (var i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("p" + i, args[i]);
        return cmd.ExecuteScalar();
    }

    /// <summary>The verification code that sign-up stored (and mailed) for this account.</summary>
    public static string VerifyCode(string userName) =>
        (string)Scalar("select \"VerifyCode\" from \"VerifyInfo\" where \"UserAccount\" = @p0 order by \"CreateTime\" desc limit 1", userName);

    /// <summary>Signs up a new account, verifies it with the stored code and returns the sign-in token.</summary>
    public async Task<(string UserName, string Token)> SignedInUser(string password = "Passw0rd!")
    {
        var userName = $"u{Guid.NewGuid():N}@example.com";
        var register = await Client().PostAsync("/api/Account/register", Body(new { UserName = userName, Password = password, Contact = "Test User", CompanyName = "Co " + userName, Country = "US", Telephone = "5550100" }));
        register.EnsureSuccessStatusCode();
        var verify = await Client().GetAsync($"/api/Account/verify?userName={Uri.EscapeDataString(userName)}&token={VerifyCode(userName)}");
        return (userName, string.Join("", verify.Headers.GetValues("Authorization")));
    }
}

[CollectionDefinition("api")]
public class ApiCollection : ICollectionFixture<ApiFixture> { }
