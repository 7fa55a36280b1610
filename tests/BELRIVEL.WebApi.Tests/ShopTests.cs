/*
 * Integration tests of the shop endpoints post JSON bodies, with or without a signed-in user's
 * token, and check both the answers and the rows left in the database. Tests sign in fresh users
 * and make contact names, subjects, e-mail addresses, companies and product numbers unique, so
 * tests sharing the database don't see each other's data. Warn pulls the message out of a JSON
 * warning, while success answers are compared as raw text. The advert, config, dictionary,
 * language pack and coupon tests expect data already present, such as the HomeBanner advert and
 * the coupon codes SAVE10, MINUS10, OLD5 and SALES20.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Npgsql;
using Xunit;
using static BELRIVEL.WebApi.Tests.ApiFixture;

namespace BELRIVEL.WebApi.Tests;

/// <summary>Addresses, reviews, feedback, subscriptions, events, adverts, config, dictionary, language pack and coupons.</summary>
[Collection("api")]
public class ShopTests(ApiFixture api)
{
    /// <summary>
    /// First 12 hex digits of a new GUID, used to keep names apart between tests.
    /// </summary>
    static string Unique() => Guid.NewGuid().ToString("N")[..12];

    /// <summary>
    /// Returns the raw body text whatever the status code, so callers compare it directly or pass
    /// it to Warn.
    /// </summary>
    async Task<string> Post(string url, object body, string token = null) => await (await api.Client(token).PostAsync(url, ApiFixture.Body(body))).Content.ReadAsStringAsync();

    static string Warn(string body) => (string)JToken.Parse(body)["message"];

    /// <summary>
    /// Only Contact and the optional shipping default flag change between calls; null leaves
    /// IsDefShipAddr to the server.
    /// </summary>
    async Task<string> SaveAddress(string token, string contact, bool? defShip = null) =>
        await Post("/api/Address/SaveAddress", new { AddressType = 1, CompanyName = "Co", Contact = contact, Country = "US", City = "Austin", Address = "1 Main St", PostalCode = "73301", Telephone = "5550100", Email = "a@example.com", IsDefShipAddr = defShip }, token);

    async Task<JArray> Addresses(string token) => (JArray)await api.GetJson("/api/Address/AddressList", token);

    /// <summary>
    /// Single throws on no match or on several, so contacts must be unique within one user's list.
    /// </summary>
    static JToken ByContact(JArray list, string contact) => list.Single(a => (string)a["contact"] == contact);

    [Fact]
    public async Task SaveAddress_stores_the_users_address()
    {
        var (userName, token) = await api.SignedInUser();
        Assert.Equal("Saved successfully.", await SaveAddress(token, "Ann"));
        Assert.Equal("Austin", Scalar("select a.\"City\" from \"Address\" a join \"User\" u on u.\"UserID\" = a.\"CreatorID\" where u.\"UserName\" = @p0 and a.\"Contact\" = @p1", userName, "Ann"));

        var (_, other) = await api.SignedInUser();
        // The other user's token is used against the first user's address id.
        var id = (string)(await Addresses(token))[0]["addressID"];
        var refused = JToken.Parse(await Post($"/api/Address/SaveAddress/{id}", new { Contact = "Eve" }, other));
        // Changing someone else's address is refused as a warning with its own message.
        Assert.Equal(("warn", "The address could not be saved."), ((string)refused["state"], (string)refused["message"]));
    }

    [Fact]
    public async Task AddressList_holds_only_the_users_own_addresses()
    {
        var (_, token) = await api.SignedInUser();
        var (_, other) = await api.SignedInUser();
        await SaveAddress(token, "Ann");
        await SaveAddress(token, "Bob");
        await SaveAddress(other, "Eve");
        // Sorting makes the check independent of list order; Eve belongs to the other user and
        // must be absent.
        Assert.Equal(new[] { "Ann", "Bob" }, (await Addresses(token)).Select(a => (string)a["contact"]).OrderBy(c => c));
    }

    [Fact]
    public async Task GetAddress_finds_own_address_only()
    {
        var (_, token) = await api.SignedInUser();
        var (_, other) = await api.SignedInUser();
        await SaveAddress(token, "Ann");
        var id = (string)(await Addresses(token))[0]["addressID"];
        Assert.Equal("Ann", (string)(await api.GetJson($"/api/Address/GetAddress?addressID={id}", token))["contact"]);
        // For another user the same id comes back as JSON null rather than an address.
        Assert.Equal(JTokenType.Null, (await api.GetJson($"/api/Address/GetAddress?addressID={id}", other)).Type);
    }

    [Fact]
    public async Task DeleteAddress_removes_the_address()
    {
        var (_, token) = await api.SignedInUser();
        await SaveAddress(token, "Ann");
        var id = (string)(await Addresses(token))[0]["addressID"];
        // Success answers plain ok; an empty GUID id counts as no address chosen and gets a
        // warning.
        Assert.Equal("ok", await (await api.Client(token).DeleteAsync($"/api/Address/DeleteAddress/{id}")).Content.ReadAsStringAsync());
        Assert.Empty(await Addresses(token));
        Assert.Equal("Please choose the address to delete.", Warn(await (await api.Client(token).DeleteAsync($"/api/Address/DeleteAddress/{Guid.Empty}")).Content.ReadAsStringAsync()));
    }

    [Fact]
    public async Task SetDefault_moves_the_default_billing_address()
    {
        var (_, token) = await api.SignedInUser();
        await SaveAddress(token, "Ann");
        await SaveAddress(token, "Bob");
        var bob = (string)ByContact(await Addresses(token), "Bob")["addressID"];
        // AddressType 2 moves the billing default to Bob, while Ann keeps the shipping default.
        await Post("/api/Address/SetDefault", new { AddressID = bob, AddressType = 2 }, token);
        var list = await Addresses(token);
        Assert.True((bool)ByContact(list, "Bob")["isDefBillAddr"]);
        Assert.False((bool)ByContact(list, "Ann")["isDefBillAddr"]);
        Assert.True((bool)ByContact(list, "Ann")["isDefShipAddr"]);
    }

    [Fact]
    public async Task Default_addresses_first_is_default_a_new_default_takes_over_and_delete_promotes_another()
    {
        var (_, token) = await api.SignedInUser();
        // The first address a user saves becomes both shipping and billing default without asking.
        await SaveAddress(token, "Ann");
        var ann = ByContact(await Addresses(token), "Ann");
        Assert.True((bool)ann["isDefShipAddr"]);
        Assert.True((bool)ann["isDefBillAddr"]);

        // Saving with IsDefShipAddr true takes the shipping default from Ann but leaves her
        // billing default.
        await SaveAddress(token, "Bob", true);
        var list = await Addresses(token);
        Assert.True((bool)ByContact(list, "Bob")["isDefShipAddr"]);
        Assert.False((bool)ByContact(list, "Ann")["isDefShipAddr"]);
        Assert.True((bool)ByContact(list, "Ann")["isDefBillAddr"]);

        // Deleting the default shipping address hands the flag to the one remaining address.
        await api.Client(token).DeleteAsync($"/api/Address/DeleteAddress/{ByContact(list, "Bob")["addressID"]}");
        Assert.True((bool)ByContact(await Addresses(token), "Ann")["isDefShipAddr"]);
    }

    /// <summary>
    /// Every review carries one picture, so one saved comment yields one CommentRes row;
    /// IsPublished defaults to true.
    /// </summary>
    static object Review(int? productId, int score, string content, bool? published = true) => new { ProductID = productId, PartNo = "LM317T", Reviewer = "Tester", Score = score, Content = content, IsPublished = published, ResList = new[] { new { PicUrl = "/upload/review.jpg" } } };

    [Fact]
    public async Task SaveProductComment_stores_the_review_and_its_pictures()
    {
        // A random id of at least 100000000 keeps this product's reviews apart from other data.
        var product = Random.Shared.Next(100000000, int.MaxValue);
        Assert.Equal("Saved successfully.", await Post("/api/Comment/SaveProductComment", Review(product, 5, "Good part")));
        // PostgreSQL returns count(*) as a 64-bit value, hence 1L; the join also checks that the
        // picture row carries the product id.
        Assert.Equal(1L, Scalar("select count(*) from \"CommentRes\" r join \"Comment\" c on c.\"CommentID\" = r.\"CommentID\" where c.\"ProductID\" = @p0 and r.\"ProductID\" = @p0", product));
    }

    [Fact]
    public async Task GetCommentPageList_counts_and_scores_the_products_reviews()
    {
        var product = Random.Shared.Next(100000000, int.MaxValue);
        await Post("/api/Comment/SaveProductComment", Review(product, 5, "Great"));
        await Post("/api/Comment/SaveProductComment", Review(product, 4, "Fine"));
        // The unpublished review is left out of the count and the score.
        await Post("/api/Comment/SaveProductComment", Review(product, 2, "Hidden", false));
        var page = await api.GetJson($"/api/Comment/GetCommentPageList?ProductID={product}");
        Assert.Equal(2, (int)page["pager"]["recordCount"]);
        // The score averages the published reviews, (5 + 4) / 2 = 4.5; one of two is five-star, so
        // the five-star rate is 50.
        Assert.Equal(4.5m, (decimal)page["score"]);
        Assert.Equal(50, (int)page["commentScore"]["fiveScoreRate"]);
        // The test expects the contents in this order.
        Assert.Equal(new[] { "Fine", "Great" }, page["commentList"].Select(c => (string)c["content"]));
    }

    [Fact]
    public async Task Review_needs_a_score_and_content_but_no_product()
    {
        // A score of 0 and empty content are each refused with their own warning.
        Assert.Equal("Please give a rating.", Warn(await Post("/api/Comment/SaveProductComment", Review(1, 0, "No score"))));
        Assert.Equal("Please enter your comment.", Warn(await Post("/api/Comment/SaveProductComment", Review(1, 4, ""))));
        var content = "No product " + Unique();
        // A review with no product and no published flag is still saved; its ProductID stays NULL,
        // which Scalar returns as DBNull.Value.
        Assert.Equal("Saved successfully.", await Post("/api/Comment/SaveProductComment", Review(null, 4, content, null)));
        Assert.Equal(DBNull.Value, Scalar("select \"ProductID\" from \"Comment\" where \"Content\" = @p0", content));
    }

    [Fact]
    public async Task SaveFeedBack_stores_and_mails_the_feedback()
    {
        var subject = "Question " + Unique();
        Assert.Equal("ok", await Post("/api/Feedback/SaveFeedBack", new { Subject = subject, Email = "fb@example.com", Content = "Do you ship to Norway?" }));
        Assert.Equal("fb@example.com", Scalar("select \"Email\" from \"Feedback\" where \"Subject\" = @p0", subject));
        // Mail is read from files in the new subdirectory of MAIL_DIR, or of a default path when
        // the variable is unset.
        var dir = Path.Combine(Environment.GetEnvironmentVariable("MAIL_DIR") ?? "/tmp/belrivel-mail", "new");
        // Single fails if no file, or more than one, carries this unique subject.
        var mail = Directory.GetFiles(dir).Select(File.ReadAllText).Single(t => t.Contains("Subject: Feedback: " + subject));
        Assert.Contains("To: support@mall.example", mail);
        Assert.Contains("Do you ship to Norway?", mail);
        // A body without a subject is refused with a warning.
        Assert.Equal("Please enter a subject.", Warn(await Post("/api/Feedback/SaveFeedBack", new { Email = "fb@example.com", Content = "x" })));
    }

    [Fact]
    public async Task AddMessageSubscriptionService_subscribes_the_address()
    {
        var email = $"s{Unique()}@example.com";
        Assert.Equal("Thank you for subscribing.", await Post("/api/MessageSubscription/AddMessageSubscriptionService", new { Email = email }));
        Assert.Equal(1L, Scalar("select count(*) from \"MessageSubscription\" where \"Email\" = @p0", email));
    }

    [Fact]
    public async Task Subscription_twice_or_without_address_is_refused()
    {
        var email = $"s{Unique()}@example.com";
        await Post("/api/MessageSubscription/AddMessageSubscriptionService", new { Email = email });
        // A second subscription of the same address is refused and adds no row.
        Assert.Equal("This e-mail address is already subscribed.", Warn(await Post("/api/MessageSubscription/AddMessageSubscriptionService", new { Email = email })));
        Assert.Equal(1L, Scalar("select count(*) from \"MessageSubscription\" where \"Email\" = @p0", email));
        // An empty body gets the missing-address warning.
        Assert.Equal("Please enter your e-mail address.", Warn(await Post("/api/MessageSubscription/AddMessageSubscriptionService", new { })));
    }

    [Fact]
    public async Task Event_register_stores_one_registration_a_person()
    {
        var company = "Acme " + Unique();
        var body = new { FirstName = "Ann", LastName = "Lee", Company = company, Email = "ann@example.com", JobFunction = "Engineering", JobTitle = "Designer", Industry = "Automotive", Source = 1 };
        // Success is an empty body; resending the same body is refused, leaving one row for the
        // company.
        Assert.Equal("", await Post("/api/Event/register", body));
        Assert.Equal("Already registered!", Warn(await Post("/api/Event/register", body)));
        Assert.Equal(1L, Scalar("select count(*) from \"EventRegistration\" where \"Company\" = @p0", company));
    }

    [Fact]
    public async Task Event_questionnaire_stores_one_answer_a_person_and_language()
    {
        var company = "Acme " + Unique();
        var body = new { Company = company, FullName = "Ann Lee", Email = "ann@example.com", PhoneNo = "5550100", Language = 0, Source = 1, QA1 = "Power parts" };
        Assert.Equal("", await Post("/api/Event/questionnaire", body));
        Assert.Equal("Already registered!", Warn(await Post("/api/Event/questionnaire", body)));
        // The same person in another language counts as a new answer, so two rows exist for the
        // company.
        Assert.Equal("", await Post("/api/Event/questionnaire", new { Company = company, FullName = "Ann Lee", Email = "ann@example.com", PhoneNo = "5550100", Language = 1 }));
        Assert.Equal(2L, Scalar("select count(*) from \"EventQuestionnaire\" where \"Company\" = @p0", company));
    }

    [Fact]
    public async Task GetAdvert_gives_the_pictures_of_the_language_else_english()
    {
        // Local helper sends the wanted language in a Language request header.
        async Task<JToken> Advert(string code, string language)
        {
            var client = api.Client();
            client.DefaultRequestHeaders.Add("Language", language);
            return await ApiFixture.Json(await client.GetAsync($"/api/Advert/GetAdvert?advertCode={code}"));
        }
        var english = await Advert("HomeBanner", "English");
        Assert.True((bool)english["hasMap"]);
        Assert.Equal(new[] { "Free shipping from 500 USD", "New parts every week" }, english["advertMaps"].Select(m => (string)m["title"]));
        // Chinese gets only its own picture rows.
        Assert.Equal(new[] { "Chinese" }, (await Advert("HomeBanner", "Chinese"))["advertMaps"].Select(m => (string)m["language"]));
        // A language without pictures of its own still gets two, the same count as English.
        Assert.Equal(2, (await Advert("HomeBanner", "German"))["advertMaps"].Count());
        // An unknown advert code gives hasMap false.
        Assert.False((bool)(await Advert("NoSuchAdvert", "English"))["hasMap"]);
    }

    [Fact]
    public async Task GetConfigMultipleMap_gives_the_asked_values_of_the_language()
    {
        var list = await api.PostJson("/api/Config/GetConfigMultipleMap", new[] { "ServicePhone", "ServiceEmail", "NoSuchConfig" });
        // The unknown key is left out of the answer; sorting makes the check independent of its
        // order.
        Assert.Equal(new[] { "+1 555 0100", "service@shop.example" }, list.Select(c => (string)c["configValue"]).OrderBy(v => v));
    }

    [Fact]
    public async Task GetDictLineByCode_gives_the_lines_of_the_code_in_order()
    {
        var lines = await api.GetJson("/api/Common/GetDictLineByCode?code=HandlingCharge");
        // Values must come back in exactly this order.
        Assert.Equal(new[] { "PayPal", "CreditCard", "WireTransfer" }, lines.Select(l => (string)l["dictValue"]));
    }

    [Fact]
    public async Task GetLangPack_gives_the_message_texts()
    {
        var pack = await api.GetJson("/api/Common/GetLangPack?language=English");
        Assert.Equal("This e-mail address is already subscribed.", (string)pack["WarningMsg"]["txt26"]);
        Assert.Equal("Saved successfully.", (string)pack["SuccessMsg"]["txt2"]);
        // A name that isn't a language pack gives JSON null.
        Assert.Equal(JTokenType.Null, (await api.GetJson("/api/Common/GetLangPack?language=Setting")).Type);
    }

    [Fact]
    public async Task GetCouponList_gives_the_open_current_coupons()
    {
        // SAVE10 and MINUS10 must be listed while OLD5 and SALES20 must not; the rule test below
        // shows SALES20 is accepted for one user id only.
        var codes = (await api.GetJson("/api/Coupon/GetCouponList")).Select(c => (string)c["couponCode"]).ToList();
        Assert.Contains("SAVE10", codes);
        Assert.Contains("MINUS10", codes);
        Assert.DoesNotContain("OLD5", codes);
        Assert.DoesNotContain("SALES20", codes);
    }

    [Fact]
    public async Task CheckAndGetCoupon_needs_sign_in_and_gives_the_allowance()
    {
        var (_, token) = await api.SignedInUser();
        // A signed-in caller gets 20 off an amount of 200; without a token the JSON answer carries
        // code 401.
        Assert.Equal(20m, (decimal)(await api.GetJson($"/api/Coupon/CheckAndGetCoupon?couponCode=SAVE10&goodsAmount=200&userId={Guid.NewGuid()}", token))["allowance"]);
        Assert.Equal(401, (int)(await api.GetJson("/api/Coupon/CheckAndGetCoupon?couponCode=SAVE10&goodsAmount=200"))["code"]);
    }

    [Fact]
    public async Task Coupon_rules_minimum_currency_validity_owner_and_use()
    {
        var (_, token) = await api.SignedInUser();
        var user = Guid.NewGuid();
        // Adds a random userId unless the query names one, and sets the Currency header only when
        // a currency is given.
        async Task<JToken> Check(string query, string currency = null)
        {
            var client = api.Client(token);
            if (currency != null) client.DefaultRequestHeaders.Add("Currency", currency);
            return await ApiFixture.Json(await client.GetAsync("/api/Coupon/CheckAndGetCoupon?" + query + (query.Contains("userId") ? "" : $"&userId={user}")));
        }
        Assert.Equal(10m, (decimal)(await Check("couponCode=MINUS10&goodsAmount=200"))["allowance"]);
        // MINUS10 gives 10 on 200 but refuses 99 as below its minimum.
        Assert.Equal("The order amount is below this coupon's minimum.", (string)(await Check("couponCode=MINUS10&goodsAmount=99"))["message"]);
        // 10 USD at 7.1 / 7.7 = 9.22 EUR; the 100 USD minimum is 710 CNY
        Assert.Equal(9.22m, (decimal)(await Check("couponCode=MINUS10&goodsAmount=100", "EUR"))["allowance"]);
        // 700 CNY falls short of the converted minimum.
        Assert.Equal("The order amount is below this coupon's minimum.", (string)(await Check("couponCode=MINUS10&goodsAmount=700", "CNY"))["message"]);
        // An unknown code, OLD5, and SALES20 for an ordinary user all get the same
        // invalid-or-expired message.
        Assert.Equal("This coupon is invalid or has expired.", (string)(await Check("couponCode=NOSUCHCODE&goodsAmount=200"))["message"]);
        Assert.Equal("This coupon is invalid or has expired.", (string)(await Check("couponCode=OLD5&goodsAmount=200"))["message"]);
        Assert.Equal("This coupon is invalid or has expired.", (string)(await Check("couponCode=SALES20&goodsAmount=200"))["message"]);
        // SALES20 is accepted for this one user id.
        Assert.Equal(20m, (decimal)(await Check("couponCode=SALES20&goodsAmount=200&userId=a1000000-0000-0000-0000-000000000001"))["allowance"]);
        // An amount of 0 and a missing code each get their own message.
        Assert.Equal("The order amount must be greater than zero to use a coupon.", (string)(await Check("couponCode=SAVE10&goodsAmount=0"))["message"]);
        Assert.Equal("Please enter a coupon code.", (string)(await Check("goodsAmount=200"))["message"]);
        // Recording SAVE10 as used by the random user id the helper sends makes the next check
        // refuse it.
        Scalar("insert into \"CouponRecord\" (\"RecordID\", \"CouponCode\", \"UserID\", \"UsedTime\") values (@p0, @p1, @p2, now())", Guid.NewGuid(), "SAVE10", user);
        Assert.Equal("This coupon has already been used.", (string)(await Check("couponCode=SAVE10&goodsAmount=200"))["message"]);
    }
}
