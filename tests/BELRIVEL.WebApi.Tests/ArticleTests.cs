/*
 * Drives the article endpoints through the shared in-process host and checks the answers against
 * seeded articles, authors, tags and comments. Small helpers return either parsed JSON from the
 * fixture or the raw response text. Raw text is needed because several actions answer in plain
 * text (an address, a like count, "ok"), while refusals come back as JSON with a message. Tests
 * that write likes, views or comments compare before and after values or use fresh GUID text. That
 * way they hold however many earlier runs have already changed the database.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BELRIVEL.WebApi.Tests;

/// <summary>Articles: home, list, tags, detail, likes, help pages, comments and authors (base data: section "article" of db/data.sql).</summary>
[Collection("api")]
public class ArticleTests(ApiFixture api)
{
    /// <summary>
    /// Seeded article IDs: Withdrawn exists but must not be shown, and Unknown matches no article
    /// at all.
    /// </summary>
    const string Mosfet = "e0000000-0000-0000-0000-000000000001", Buck = "e0000000-0000-0000-0000-000000000002", Motor = "e0000000-0000-0000-0000-000000000003",
        Withdrawn = "e0000000-0000-0000-0000-000000000005", Unknown = "e0000000-0000-0000-0000-000000000099";

    /// <summary>
    /// Reduces an article list to its articleNo values, in the order the server returned them.
    /// </summary>
    static string[] Nos(JToken list) => list.Select(a => (string)a["articleNo"]).ToArray();

    async Task<string> Text(string url) => await api.Client().GetStringAsync(url);

    /// <summary>
    /// Returns the raw body. For LikeArticle this is the new like count as text, and for a refusal
    /// it is a JSON warning.
    /// </summary>
    async Task<string> Post(string url, object body, string token = null) => await (await api.Client(token).PostAsync(url, ApiFixture.Body(body))).Content.ReadAsStringAsync();

    async Task<string> Delete(string url, string token = null) => await (await api.Client(token).DeleteAsync(url)).Content.ReadAsStringAsync();

    /// <summary>
    /// Pulls the message out of a JSON warning body, so it throws if the body is plain text.
    /// </summary>
    static string Warn(string body) => (string)JToken.Parse(body)["message"];

    /// <summary>
    /// Size=100 keeps a comment added in this run on the first page, even after earlier runs have
    /// left more comments on the same article.
    /// </summary>
    async Task<JArray> Comments(string articleID) => (JArray)(await api.GetJson($"/api/Article/GetArticleCommentsList?ArticleID={articleID}&Size=100"))["articleCommentsList"];

    [Fact]
    public async Task GetArticleHome_lists_enabled_articles_by_type()
    {
        var home = await api.GetJson("/api/Article/GetArticleHome");
        // Exactly one recommended article is expected. The other lists are checked with Contains,
        // so extra articles of those types do not break the test.
        Assert.Equal(new[] { "ART0001" }, Nos(home["recommendList"]));
        Assert.Contains("ART0002", Nos(home["blogList"]));
        Assert.Contains("ART0003", Nos(home["solutionList"]));
        // ART0005 is the withdrawn article, so it must be absent even from the list of its own
        // type.
        Assert.DoesNotContain("ART0005", Nos(home["newsList"]));
        Assert.Contains(home["tagList"], t => (string)t["tag"] == "Motor");
    }

    [Fact]
    public async Task GetArticleList_filters_by_tag_and_type()
    {
        // The tag is sent as POWER while the seeded tag is Power, so the match ignores case.
        var byTag = await api.GetJson("/api/Article/GetArticleList?Tag=POWER");
        Assert.Equal(new[] { "ART0001", "ART0002", "ART0003" }, Nos(byTag["articleList"]));
        Assert.Equal("/news/mosfet-basics", (string)byTag["articleList"][0]["linkUrl"]);
        // recordCount counts all matches, not only the items on the returned page.
        Assert.Equal(3, (int)byTag["pager"]["recordCount"]);
        Assert.Equal(new[] { "ART0004" }, Nos((await api.GetJson("/api/Article/GetArticleList?ArticleType=company"))["articleList"]));
    }

    [Fact]
    public async Task GetTags_counts_enabled_articles_most_used_first()
    {
        var tags = (JArray)await api.GetJson("/api/Article/GetTags");
        int Count(string tag) => (int)tags.Single(t => (string)t["tag"] == tag)["count"];
        Assert.Equal(3, Count("Power"));
        Assert.Equal(1, Count("MOSFET"));
        Assert.Equal("/community/info_mosfet", (string)tags.Single(t => (string)t["tag"] == "MOSFET")["linkUrl"]);
        var counts = tags.Select(t => (int)t["count"]).ToList();
        // Sorting the counts in descending order and comparing with the original proves the list
        // already arrives most used first.
        Assert.Equal(counts.OrderByDescending(c => c), counts);
    }

    [Fact]
    public async Task Detail_Old_gives_the_new_address()
    {
        Assert.Equal("/blog/choosing-a-buck-converter", await Text($"/api/Article/Detail_Old?articleID={Buck}"));
        // Unlike Detail, this action reports a missing or withdrawn article through the HTTP
        // status itself.
        Assert.Equal(404, (int)(await api.Client().GetAsync($"/api/Article/Detail_Old?articleID={Withdrawn}")).StatusCode);
    }

    [Fact]
    public async Task Detail_gives_article_with_faq_tags_author_and_counts_views()
    {
        // CustomName is matched without regard to case: MOSFET-Basics finds the article whose
        // address ends in mosfet-basics.
        var first = await api.GetJson("/api/Article/Detail?CustomName=MOSFET-Basics");
        Assert.Equal("What is the gate threshold?", (string)first["article"]["articleFAQList"][0]["question"]);
        Assert.Equal(new[] { "MOSFET", "Power" }, first["tagList"].Select(t => (string)t["tag"]).OrderBy(t => t));
        Assert.Equal("Jane Doe", (string)first["articleAuthor"]["fullName"]);
        var second = await api.GetJson($"/api/Article/Detail?ArticleID={Mosfet}");
        // Each Detail read adds one view, whether the article is found by name or by ID. The exact
        // +1 holds because tests in one xUnit collection run one at a time.
        Assert.Equal((int)first["article"]["views"] + 1, (int)second["article"]["views"]);
        // An unknown name still answers with status 200; the 404 is in the body's code field.
        Assert.Equal(404, (int)(await api.GetJson("/api/Article/Detail?CustomName=no-such-article"))["code"]);
    }

    [Fact]
    public async Task LikeArticle_adds_one_like()
    {
        var before = int.Parse(await Post($"/api/Article/LikeArticle/{Motor}", null));
        // Two likes in a row: the second answer must be exactly one more than the first.
        Assert.Equal(before + 1, int.Parse(await Post($"/api/Article/LikeArticle/{Motor}", null)));
        Assert.Equal("The article was not found.", Warn(await Post($"/api/Article/LikeArticle/{Unknown}", null)));
    }

    [Fact]
    public async Task Company_page_gives_help_article_with_menu()
    {
        var help = await api.GetJson("/api/company/Shipping-Policy");
        Assert.Equal("ART0004", (string)help["article"]["articleNo"]);
        Assert.Contains(help["menuList"], m => (string)m["linkUrl"] == "/company/shipping-policy");
        // A regular article named under the company path counts as not found there.
        Assert.Equal(404, (int)(await api.GetJson("/api/company/mosfet-basics"))["code"]);
    }

    [Fact]
    public async Task SubmitArticleComments_signs_with_the_account_and_refuses_empty_or_unknown()
    {
        var (_, token) = await api.SignedInUser();
        var content = "Comment " + Guid.NewGuid();
        // The UserName in the body is ignored. The saved name is the Contact the fixture sent at
        // sign-up.
        Assert.Equal("Saved successfully.", await Post("/api/Article/SubmitArticleComments", new { ArticleID = Motor, Content = content, UserName = "Someone else" }, token));
        var saved = (await Comments(Motor)).Single(c => (string)c["content"] == content);
        Assert.Equal("Test User", (string)saved["userName"]);
        // The comment list carries no email for the author.
        Assert.Null(saved["email"]);
        // Content made only of whitespace counts as empty.
        Assert.Equal("Please enter your comment.", Warn(await Post("/api/Article/SubmitArticleComments", new { ArticleID = Motor, Content = " " }, token)));
        Assert.Equal("The article was not found.", Warn(await Post("/api/Article/SubmitArticleComments", new { ArticleID = Withdrawn, Content = "x" }, token)));
    }

    [Fact]
    public async Task GetArticleCommentsList_shows_visible_comments_with_replies_nested()
    {
        var page = await api.GetJson($"/api/Article/GetArticleCommentsList?ArticleID={Buck}");
        // Single() requires exactly one top-level comment, so the reply must appear only in its
        // parent's nested list.
        var top = page["articleCommentsList"].Single();
        Assert.Equal("Very clear, thanks.", (string)top["content"]);
        Assert.Equal("Glad it helped.", (string)top["childrenCommentsList"].Single()["content"]);
        // The pager counts top-level comments only, so the nested reply does not raise the count.
        Assert.Equal(1, (int)page["pager"]["recordCount"]);
        // No @ anywhere in the response shows that no field carries an email address.
        Assert.DoesNotContain("@", page.ToString());
    }

    [Fact]
    public async Task DelArticleComments_deletes_only_ones_own_comment_and_logs_it()
    {
        var (userName, token) = await api.SignedInUser();
        var (_, other) = await api.SignedInUser();
        var content = "Mine " + Guid.NewGuid();
        await Post("/api/Article/SubmitArticleComments", new { ArticleID = Motor, Content = content }, token);
        var id = (int)(await Comments(Motor)).Single(c => (string)c["content"] == content)["articleCommentsID"];
        var url = $"/api/Article/DelArticleComments/{id}";
        // Another account and an anonymous request get the same refusal a missing comment would
        // get.
        Assert.Equal("The comment was not found or is not yours.", Warn(await Delete(url, other)));
        Assert.Equal("The comment was not found or is not yours.", Warn(await Delete(url)));
        // Only the author's own token deletes the comment, and the action answers with the plain
        // text ok.
        Assert.Equal("ok", await Delete(url, token));
        Assert.DoesNotContain(await Comments(Motor), c => (string)c["content"] == content);
        // The operation log lies under the test's base directory, in a folder named for the
        // current local date. The expected line holds the action label, the user name, the HTTP
        // method and the path.
        var log = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "logs", DateTime.Now.ToString("yyyy-MM-dd"), "OptLogger.log"));
        Assert.Contains($"删除文章评论 {userName} DELETE {url}", log);
    }

    [Fact]
    public async Task GetArticleAuthorDetail_counts_enabled_articles_and_their_likes()
    {
        // The author is found by a dashed Name here and by AuthorID below; both must give the same
        // author.
        var before = await api.GetJson("/api/Article/GetArticleAuthorDetail?Name=Jane-Doe");
        await Post($"/api/Article/LikeArticle/{Buck}", null);
        var after = await api.GetJson("/api/Article/GetArticleAuthorDetail?AuthorID=d0000000-0000-0000-0000-000000000001");
        // articelCount, spelled as the API returns it, counts only the author's enabled articles.
        Assert.Equal(2, (int)after["articelCount"]);
        // Buck belongs to this author, so liking it raises the author's like total by exactly one.
        Assert.Equal((int)before["articelLikeCount"] + 1, (int)after["articelLikeCount"]);
        Assert.Equal(404, (int)(await api.GetJson("/api/Article/GetArticleAuthorDetail?Name=nobody"))["code"]);
    }

    [Fact]
    public async Task GetArticleAuthorArticlePageList_pages_the_authors_enabled_articles()
    {
        // With one article per page, page 2 holds the author's second enabled article. The
        // lower-case name still finds the author.
        var page = await api.GetJson("/api/Article/GetArticleAuthorArticlePageList?Name=jane-doe&Size=1&Page=2");
        Assert.Equal(new[] { "ART0002" }, Nos(page["articleList"]));
        Assert.Equal(2, (int)page["pager"]["recordCount"]);
        Assert.Equal(2, (int)page["pager"]["pageCount"]);
        Assert.Equal(404, (int)(await api.GetJson("/api/Article/GetArticleAuthorArticlePageList?Name=nobody"))["code"]);
    }
}
