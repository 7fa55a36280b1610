/*
 * Exercises the account endpoints of the web API end to end. Each test registers, verifies, signs
 * in or resets an account over HTTP, then checks the outcome in response bodies, in the
 * Authorization response header, in mail files, and in rows read or changed with the statically
 * imported Scalar helper. Fresh addresses from NewName keep tests from meeting each other's
 * accounts, and api.SignedInUser supplies an account that is already active, with its token.
 * Verification codes come from ApiFixture.VerifyCode, and the mail is then only checked to contain
 * them.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Npgsql;
using TALVARIO.Util;
using Xunit;
using static BELRIVEL.WebApi.Tests.ApiFixture;

namespace BELRIVEL.WebApi.Tests;

/// <summary>
/// xUnit shares one ApiFixture instance across every class in the "api" collection and does not run
/// tests of one collection in parallel.
/// </summary>
[Collection("api")]
public class AccountTests(ApiFixture api)
{
    /// <summary>
    /// Password given to every account registered here. Login_signs_in signs a SignedInUser account
    /// in with it, so it must also be the password the fixture's users get.
    /// </summary>
    const string Pwd = "Passw0rd!";

    /// <summary>
    /// Gives "a" plus the 32 hex digits of a new Guid (format "N", no dashes) at example.com, so
    /// each call yields an address no earlier run has registered.
    /// </summary>
    static string NewName() => $"a{Guid.NewGuid():N}@example.com";

    /// <summary>
    /// State, City and Address each embed the user name, so the register test can tell which
    /// company row belongs to which sign-up. A null company defaults to "Co " plus the name, which
    /// the profile test expects back.
    /// </summary>
    static object RegisterBody(string userName, string company = null) => new { UserName = userName, Password = Pwd, Contact = "Acc Tester", CompanyName = company ?? "Co " + userName, Country = "US", State = "State " + userName, City = "City " + userName, Address = "Street " + userName, Telephone = "5550100" };

    /// <summary>The text of the newest mail sent to this address (quoted-printable soft breaks joined).</summary>
    static string LastMail(string to)
    {
        // Reads the "new" subfolder of MAIL_DIR, or of the default folder when that variable is
        // unset.
        var dir = Path.Combine(Environment.GetEnvironmentVariable("MAIL_DIR") ?? "/tmp/belrivel-mail", "new");
        // Files are taken newest first by last write time, and the first whose text holds a "To:"
        // line for the address wins. Removing "=" before a line break rejoins a code that
        // quoted-printable split across lines. The result is null when no mail matches.
        return Directory.GetFiles(dir).Select(f => new FileInfo(f)).OrderByDescending(f => f.LastWriteTimeUtc)
            .Select(f => File.ReadAllText(f.FullName)).Where(t => t.Contains($"To: {to}")).Select(t => t.Replace("=\r\n", "").Replace("=\n", "")).FirstOrDefault();
    }

    /// <summary>
    /// Several header values are joined with no separator. A missing header gives null, which the
    /// tests use to tell a refused sign-in from a successful one.
    /// </summary>
    static string Token(HttpResponseMessage response) => response.Headers.TryGetValues("Authorization", out var v) ? string.Join("", v) : null;

    static Task<JToken> Json(HttpResponseMessage response) => ApiFixture.Json(response);

    /// <summary>
    /// Uses a client with no token, as an anonymous caller would.
    /// </summary>
    async Task<HttpResponseMessage> Login(string userName, string password) => await api.Client().PostAsync("/api/Account/login", ApiFixture.Body(new { UserName = userName, Password = password }));

    [Fact]
    public async Task Register_stores_the_code_and_mails_it()
    {
        var userName = NewName();
        var response = await api.Client().PostAsync("/api/Account/register", ApiFixture.Body(RegisterBody(userName)));
        // A successful registration answers with an empty body, not with a message.
        Assert.Equal("", await response.Content.ReadAsStringAsync());
        // The code is taken from the fixture, and the mail is only checked to contain it.
        var code = ApiFixture.VerifyCode(userName);
        Assert.Contains(code, LastMail(userName));
        // Status 0 is the not-yet-activated state; the verify test sees 1 after activation.
        Assert.Equal(0, Scalar("select \"Status\" from \"User\" where \"UserName\" = @p0", userName));
        // The inner joins make this non-null only if the user row has both a company with a
        // generated code and a contact row.
        Assert.NotNull(Scalar("select c.\"CompanyCode\" from \"User\" u join \"Company\" c on c.\"CompanyID\" = u.\"CompanyID\" join \"Contact\" t on t.\"ContactID\" = u.\"ContactID\" where u.\"UserName\" = @p0", userName));
        // Checking without flag does not use the code up: the same code still activates the
        // account below.
        Assert.Equal("true", await api.Client().GetStringAsync($"/api/Account/CheckVerificationCode?userName={userName}&code={code}"));
        // each sign-up keeps its own state, city and address on its company
        var other = NewName();
        await api.Client().PostAsync("/api/Account/register", ApiFixture.Body(RegisterBody(other)));
        foreach (var name in new[] { userName, other })
        {
            // Activation happens before the company check, so the addresses are compared on
            // activated accounts.
            await api.Client().GetAsync($"/api/Account/verify?userName={Uri.EscapeDataString(name)}&token={ApiFixture.VerifyCode(name)}");
            // PostgreSQL's || concatenates the three columns with no separator, hence the
            // run-together expected text.
            Assert.Equal($"State {name}City {name}Street {name}", Scalar("select c.\"State\" || c.\"City\" || c.\"Address\" from \"User\" u join \"Company\" c on c.\"CompanyID\" = u.\"CompanyID\" where u.\"UserName\" = @p0", name));
        }
    }

    [Fact]
    public async Task Verify_activates_and_the_token_identifies_the_user()
    {
        var (userName, token) = await api.SignedInUser();
        // After SignedInUser the account is active, with Status 1.
        Assert.Equal(1, Scalar("select \"Status\" from \"User\" where \"UserName\" = @p0", userName));
        // getidentity returns the signed-in user as JSON with a userName field.
        Assert.Equal(userName, (string)(await api.GetJson("/api/Account/getidentity", token))["userName"]);
    }

    [Fact]
    public async Task Login_signs_in()
    {
        var (userName, _) = await api.SignedInUser();
        var token = Token(await Login(userName, Pwd));
        Assert.Equal(userName, (string)(await api.GetJson("/api/Account/getidentity", token))["userName"]);
    }

    [Fact]
    public async Task Change_password_replaces_password_and_token()
    {
        var (userName, token) = await api.SignedInUser();
        // The response to a password change carries a replacement token in its Authorization
        // header.
        var response = await api.Client(token).PostAsync("/api/Account/ChangePasswordAsync", ApiFixture.Body(new { OldPassword = Pwd, NewPassword = "N3wPassword!" }));
        var newToken = Token(response);
        // The old token stops working: the JSON body reports code 401.
        Assert.Equal(401, (int)(await api.GetJson("/api/Account/getidentity", token))["code"]);
        Assert.Equal(userName, (string)(await api.GetJson("/api/Account/getidentity", newToken))["userName"]);
        // A wrong old password is refused with a message, even with a valid token.
        var wrongOld = await api.PostJson("/api/Account/ChangePasswordAsync", new { OldPassword = "Wrong0ld!", NewPassword = "Other0ne!" }, newToken);
        Assert.Equal("The old password is incorrect.", (string)wrongOld["message"]);
        Assert.NotNull(Token(await Login(userName, "N3wPassword!")));
        // The old password no longer signs in, so no token comes back.
        Assert.Null(Token(await Login(userName, Pwd)));
    }

    [Fact]
    public async Task Log_off_removes_the_token()
    {
        var (_, token) = await api.SignedInUser();
        (await api.Client(token).PostAsync("/api/Account/LogOff", null)).EnsureSuccessStatusCode();
        Assert.Equal(401, (int)(await api.GetJson("/api/Account/getidentity", token))["code"]);
    }

    [Fact]
    public async Task Retrieve_mails_a_code_that_resets_the_password_once()
    {
        var (userName, _) = await api.SignedInUser();
        // Retrieve answers with the plain text "ok" and stores a new code for the user.
        Assert.Equal("ok", await (await api.Client().PostAsync($"/api/Account/Retrieve/2?userName={userName}", null)).Content.ReadAsStringAsync());
        var code = ApiFixture.VerifyCode(userName);
        Assert.Contains(code, LastMail(userName));
        var reset = new { UserName = userName, Token = code, NewPassword = "Res3tPass!", ConfirmPassword = "Res3tPass!" };
        // A successful reset also signs the user in, returning a token.
        var token = Token(await api.Client().PostAsync("/api/Account/ResetPassword", ApiFixture.Body(reset)));
        Assert.Equal(userName, (string)(await api.GetJson("/api/Account/getidentity", token))["userName"]);
        Assert.NotNull(Token(await Login(userName, "Res3tPass!")));
        // Replaying the same reset body is refused, so a reset code works only once.
        Assert.Equal("The reset code is invalid or has expired.", (string)(await api.PostJson("/api/Account/ResetPassword", reset))["message"]);
    }

    [Fact]
    public async Task Resend_email_mails_a_new_code_for_an_inactive_account()
    {
        var userName = NewName();
        await api.Client().PostAsync("/api/Account/register", ApiFixture.Body(RegisterBody(userName)));
        var first = ApiFixture.VerifyCode(userName);
        // ResendEmail answers "ok" and replaces the stored code.
        Assert.Equal("ok", await (await api.Client().PostAsync($"/api/Account/ResendEmail?userName={userName}", null)).Content.ReadAsStringAsync());
        var code = ApiFixture.VerifyCode(userName);
        Assert.NotEqual(first, code);
        Assert.Contains(code, LastMail(userName));
        // The replaced code is no longer accepted.
        Assert.Equal("false", await api.Client().GetStringAsync($"/api/Account/CheckVerificationCode?userName={userName}&code={first}"));
        // Verifying with the new code answers with a token header, i.e. it signs the user in.
        Assert.NotNull(Token(await api.Client().GetAsync($"/api/Account/verify?userName={userName}&token={code}")));
    }

    [Fact]
    public async Task Profile_shows_and_SaveUser_changes_own_data()
    {
        var (userName, token) = await api.SignedInUser();
        var profile = await api.GetJson("/api/Account/Profile", token);
        Assert.Equal(userName, (string)profile["user"]["userName"]);
        Assert.Equal("Co " + userName, (string)profile["company"]["companyName"]);
        // The profile does not expose the password hash.
        Assert.Null((string)profile["user"]["passwordHash"]);
        // Status and UserName are sent on purpose; the checks below show SaveUser keeps them
        // unchanged and applies only the other fields.
        var saved = await api.PostJson("/api/Account/SaveUser", new { NickName = "Renamed", Telephone = "5550199", Status = 2, UserName = "other@example.com" }, token);
        Assert.Equal("Renamed", (string)saved["nickName"]);
        Assert.Equal(userName, (string)(await api.GetJson("/api/Account/Profile", token))["user"]["userName"]);
        Assert.Equal(1, Scalar("select \"Status\" from \"User\" where \"UserName\" = @p0", userName));
    }

    [Fact]
    public async Task Third_party_token_signs_in_a_bound_account()
    {
        // Frees the third-party id from any account an earlier run bound it to, so the test starts
        // with it unbound.
        Scalar("update \"User\" set \"GoogleID\" = null where \"GoogleID\" = @p0", "g-100003");
        var (userName, _) = await api.SignedInUser();
        var check = new { TPUserID = "g-100003", Token = "google-token-carol", Referer = 1 };
        // An unbound third-party id answers false rather than an error message.
        Assert.False((bool)await api.PostJson("/api/Account/VerifyThirdPartToken", check));
        // The same token sent with a different third-party id is refused.
        Assert.Equal("The verification token is invalid or has expired.", (string)(await api.PostJson("/api/Account/VerifyThirdPartToken", new { TPUserID = "g-100001", Token = "google-token-carol", Referer = 1 }))["message"]);
        // Binding needs the account's real password.
        Assert.Equal("Invalid password: it is wrong or not 8 to 20 characters long.", (string)(await api.PostJson("/api/Account/BindAccount", new { TPUserID = "g-100003", Referer = 1, UserName = userName, Password = "Wrong0ne!" }))["message"]);
        var bind = await api.Client().PostAsync("/api/Account/BindAccount", ApiFixture.Body(new { TPUserID = "g-100003", Referer = 1, UserName = userName, Password = Pwd }));
        Assert.Equal("ok", await bind.Content.ReadAsStringAsync());
        var signIn = await api.Client().PostAsync("/api/Account/VerifyThirdPartToken", ApiFixture.Body(check));
        // Once bound, the same check answers true and returns a token for that account.
        Assert.Equal("true", await signIn.Content.ReadAsStringAsync());
        Assert.Equal(userName, (string)(await api.GetJson("/api/Account/getidentity", Token(signIn)))["userName"]);
    }

    [Fact]
    public async Task Tokens_are_refused_when_forged_expired_or_replaced()
    {
        var (userName, token) = await api.SignedInUser();
        // Splits the token into its Guid, expiry and random part, so variants can be rebuilt with
        // only the expiry changed.
        var (guid, expire, random) = TokenHelper.Decode(token);
        // Expired one minute ago.
        var expired = TokenHelper.Encode(Guid.Parse(guid), DateTime.Now.AddMinutes(-1), random);
        // Still in the future, but five minutes later than issued. Its refusal shows the server
        // compares the whole token with what it issued, not just the expiry.
        var otherExpiry = TokenHelper.Encode(Guid.Parse(guid), expire.AddMinutes(5), random);
        // The first entry is the real token with one extra character appended.
        foreach (var bad in new[] { token + "x", expired, otherExpiry })
        {
            Assert.Equal(401, (int)(await api.GetJson("/api/Account/getidentity", bad))["code"]);
        }
        // The expired token is refused on this endpoint as well.
        Assert.Equal(401, (int)(await api.GetJson($"/api/Account/CheckVerificationCode?userName={userName}&code=x", expired))["code"]);
        // [AllowAnonymous] passes whatever token is sent
        Assert.NotNull(Token(await api.Client(expired).PostAsync("/api/Account/login", ApiFixture.Body(new { UserName = userName, Password = Pwd }))));
    }

    [Fact]
    public async Task Login_refuses_wrong_input_and_inactive_accounts()
    {
        var (userName, _) = await api.SignedInUser();
        // Reads the message field of a refused login's JSON body.
        async Task<string> Refusal(string name, string password) => (string)(await Json(await Login(name, password)))["message"];
        // An empty user name is refused before any account lookup.
        Assert.Equal("Please enter your user name (e-mail address).", await Refusal("", Pwd));
        Assert.Equal("Invalid password: it is wrong or not 8 to 20 characters long.", await Refusal(userName, "Wrong0ne!"));
        Assert.Equal("This account does not exist.", await Refusal(NewName(), Pwd));
        var inactive = NewName();
        await api.Client().PostAsync("/api/Account/register", ApiFixture.Body(RegisterBody(inactive)));
        // An account that was registered but not activated is refused with the message "0".
        Assert.Equal("0", await Refusal(inactive, Pwd));
    }

    [Fact]
    public async Task Register_refuses_taken_email_and_black_listed_company_and_resends_for_inactive()
    {
        var (userName, _) = await api.SignedInUser();
        // A registered, activated address cannot register again.
        Assert.Equal("This e-mail address is already registered and activated.", (string)(await api.PostJson("/api/Account/register", RegisterBody(userName)))["message"]);
        Assert.Equal("Please enter a valid e-mail address.", (string)(await api.PostJson("/api/Account/register", RegisterBody("not-an-email")))["message"]);
        var company = "Black " + Guid.NewGuid().ToString("N");
        // Listing the company name in CompanyBlack makes registration under that name stop with
        // state "warn".
        Scalar("insert into \"CompanyBlack\" (\"CompanyName\") values (@p0)", company);
        var black = NewName();
        Assert.Equal("warn", (string)(await api.PostJson("/api/Account/register", RegisterBody(black, company)))["state"]);
        // No user row is created for the refused sign-up.
        Assert.Null(Scalar("select 1 from \"User\" where \"UserName\" = @p0", black));

        var inactive = NewName();
        await api.Client().PostAsync("/api/Account/register", ApiFixture.Body(RegisterBody(inactive)));
        var first = ApiFixture.VerifyCode(inactive);
        // Registering an inactive address again answers "0" and issues a new code.
        Assert.Equal("0", (string)(await api.PostJson("/api/Account/register", RegisterBody(inactive)))["message"]);
        Assert.NotEqual(first, ApiFixture.VerifyCode(inactive));
        // count(*) comes back as a 64-bit value, hence 1L. Only one user row exists after the
        // repeat.
        Assert.Equal(1L, Scalar("select count(*) from \"User\" where \"UserName\" = @p0", inactive));
    }

    [Fact]
    public async Task Verify_refuses_wrong_used_and_expired_codes()
    {
        const string refused = "The verification token is invalid or has expired.";
        var userName = NewName();
        await api.Client().PostAsync("/api/Account/register", ApiFixture.Body(RegisterBody(userName)));
        var code = ApiFixture.VerifyCode(userName);
        Assert.Equal(refused, (string)(await api.GetJson($"/api/Account/verify?userName={userName}&token=wrong"))["message"]);
        // Moves the code's expiry one minute into the past, so the still-stored code counts as
        // expired.
        Scalar("update \"VerifyInfo\" set \"InvalidTime\" = @p1 where \"UserAccount\" = @p0", userName, DateTime.Now.AddMinutes(-1));
        Assert.Equal("false", await api.Client().GetStringAsync($"/api/Account/CheckVerificationCode?userName={userName}&code={code}"));
        Assert.Equal(refused, (string)(await api.GetJson($"/api/Account/verify?userName={userName}&token={code}"))["message"]);

        // A resend gives a fresh, unexpired code.
        await api.Client().PostAsync($"/api/Account/ResendEmail?userName={userName}", null);
        code = ApiFixture.VerifyCode(userName);
        // With flag=true the check succeeds but uses the code up: verify then refuses it and
        // Status stays 0.
        Assert.Equal("true", await api.Client().GetStringAsync($"/api/Account/CheckVerificationCode?userName={userName}&code={code}&flag=true"));
        Assert.Equal(refused, (string)(await api.GetJson($"/api/Account/verify?userName={userName}&token={code}"))["message"]);
        Assert.Equal(0, Scalar("select \"Status\" from \"User\" where \"UserName\" = @p0", userName));
    }

    [Fact]
    public async Task Sign_in_takes_the_company_salesperson()
    {
        var (userName, _) = await api.SignedInUser();
        var saler = Guid.NewGuid();
        // Gives the user's company a new salesperson id directly in the database.
        Scalar("update \"Company\" set \"SalerID\" = @p1 where \"CompanyID\" = (select \"CompanyID\" from \"User\" where \"UserName\" = @p0)", userName, saler);
        await Login(userName, Pwd);
        // The login above copied the company's SalerID onto the user row.
        Assert.Equal(saler, Scalar("select \"SalerID\" from \"User\" where \"UserName\" = @p0", userName));
    }
}
