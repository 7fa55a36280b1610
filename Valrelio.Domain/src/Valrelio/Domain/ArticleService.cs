/*
 * Builds the article pages: the section home, filtered and paged lists, the tag cloud, article and
 * help-centre details, likes, comments and author pages. Nearly every query starts from
 * EnabledArticles, which keeps only enabled rows in the session language, so each list and detail
 * shows that language only. List results go through the ListItem projection and then get a LinkUrl
 * from UrlHandler in memory. Detail lookups go through FindArticle or FindAuthor, which throw a
 * 404 HttpException when nothing matches. The comment methods depend on each other: a signed-in
 * user's comment is stored with their account in Email, and deletion matches on that field.
 */
using Valrelio.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Chloe;
using TALVARIO.Util;
using TALVARIO.DB;
using TALVARIO.AutoMapper;

namespace Valrelio.Domain
{
    /// <summary>
    /// 文章（资讯、博客、方案、专题、帮助）业务处理类
    /// </summary>
    public class ArticleService : AppServiceBase<Article>, IArticleService
    {
        /// <summary>
        /// 产品业务处理类
        /// </summary>
        public ProductService productService { get; set; }

        #region 列表

        /// <summary>
        /// 文章栏目首页
        /// </summary>
        /// <returns></returns>
        public ArticleHomeViewModel GetArticleHome()
        {
            // Each list is loaded by its own query, so the home page makes six separate reads: the
            // pinned list, the tags and the four type lists. "Subject" is the article type that
            // fills TopicList.
            var result = new ArticleHomeViewModel();
            result.RecommendList = GetRecommendList(5);
            result.TagList = GetTags(20);
            result.SolutionList = GetArticleByType("Solution", 6, 0);
            result.BlogList = GetArticleByType("Blog", 6, 0);
            result.NewsList = GetArticleByType("News", 6, 0);
            result.TopicList = GetArticleByType("Subject", 6, 0);
            return result;
        }

        /// <summary>
        /// 按类型取最新文章（articleType为空表示全部类型，handPick大于0时只取该精选值的文章）
        /// </summary>
        /// <param name="articleType">文章类型</param>
        /// <param name="count">条数</param>
        /// <param name="handPick">精选值</param>
        /// <returns></returns>
        public List<ArticleEx> GetArticleByType(string articleType, int count, int handPick)
        {
            // An empty or null articleType leaves the type filter off, so every enabled article in
            // the current language can appear.
            var query = EnabledArticles(articleType);
            // Only a positive handPick filters, and it must match exactly; 0 or a negative value
            // means no pick filter.
            if (handPick > 0)
            {
                query = query.Where(a => a.IsHandPick == handPick);
            }
            // Pinned articles sort first, then the newest. For example GetArticleByType("Blog", 6,
            // 0) returns at most six enabled blog articles in the session language, with pinned
            // ones ahead of the rest.
            return ToListItems(query.OrderByDesc(a => a.IsTop == true).ThenByDesc(a => a.PublishTime).Take(count));
        }

        /// <summary>
        /// 文章查询（类型、标签、标题、作者）
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public ArticleSearchViewModel GetArticleList(ArticleQuery query)
        {
            // Starts from the type-filtered set; each optional filter below narrows the query
            // further before it is paged.
            var queryable = EnabledArticles(query.ArticleType);
            if (!string.IsNullOrEmpty(query.Tag))
            {
                // The tag is matched case-insensitively by lowering both sides. A separate query
                // collects the matching article numbers, and the article query is then limited to
                // those numbers.
                var tag = query.Tag.ToLower();
                var articleNos = DbContext.Query<ArticleTag>().Where(a => a.Tag.ToLower() == tag).Select(a => a.ArticleNo).ToList();
                queryable = queryable.Where(a => articleNos.Contains(a.ArticleNo));
            }
            if (!string.IsNullOrEmpty(query.ArticleTitle))
            {
                // Matches any title that contains the given text, not only exact titles.
                queryable = queryable.Where(a => a.ArticleTitle.Contains(query.ArticleTitle));
            }
            if (query.AuthorID.HasValue)
            {
                // The author filter is also what GetArticleAuthorArticlePageList relies on after
                // it resolves the author.
                queryable = queryable.Where(a => a.AuthorID == query.AuthorID);
            }
            // Only the projected list columns are read. ToPageList takes the page index and size
            // from the query object, and the pager below copies the total record count from the
            // same result.
            var plist = queryable.OrderByDesc(a => a.IsTop == true).ThenByDesc(a => a.PublishTime).Select(ListItem).ToPageList(query);
            var result = new ArticleSearchViewModel();
            result.ArticleList = plist.ToList();
            // Links are filled in after the page has been read, because URL building is done in
            // memory.
            result.ArticleList.ForEach(a => a.LinkUrl = UrlHandler.GetUrl(a, LinkLocation.ArticleDetail));
            result.Pager = new Pager { PageIndex = plist.PageIndex, PageSize = plist.PageSize, RecordCount = plist.RecordCount };
            result.RecommendList = GetRecommendList(5);
            result.TagList = GetTags(20);
            // The requested type and tag are echoed back so the view can show which filter is
            // active.
            result.ArticleType = query.ArticleType;
            result.Tag = query.Tag;
            return result;
        }

        /// <summary>
        /// 标签及其文章数，按文章数从多到少（count为0表示全部）
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public List<ArticleTag> GetTags(int count)
        {
            // The session language is copied into a local before it is used in the query
            // expression.
            var lang = _Language;
            // The join keeps only tags on enabled articles in the current language. Grouping and
            // counting run in SQL; sorting by count and the Take run in memory. A count of 0 or
            // less becomes int.MaxValue, so GetTags(0) returns every tag.
            var list = DbContext.Query<ArticleTag>()
                .InnerJoin<Article>((t, a) => t.ArticleNo == a.ArticleNo)
                .Where((t, a) => a.IsEnabled == true && a.Language == lang)
                .Select((t, a) => t)
                .GroupBy(t => t.Tag)
                .Select(t => new ArticleTag { Tag = t.Tag, Count = Chloe.Sql.Count() })
                .ToList()
                .OrderByDescending(t => t.Count)
                .Take(count > 0 ? count : int.MaxValue)
                .ToList();
            // Each tag gets a LinkUrl that points at its tag listing page.
            list.ForEach(a => a.LinkUrl = UrlHandler.GetUrl(a, LinkLocation.ArticleTag));
            return list;
        }

        #endregion

        #region 详情

        /// <summary>
        /// 老文章地址（按文章ID）转为新地址
        /// </summary>
        /// <param name="articleID"></param>
        /// <returns></returns>
        public string Detail_Old(Guid articleID)
        {
            // Only enabled articles are found, so a disabled one gives the same 404 as a missing
            // id.
            var article = DbContext.Query<Article>().FirstOrDefault(a => a.ArticleID == articleID && a.IsEnabled == true);
            if (article == null)
            {
                throw new HttpException(404, "not found");
            }
            // Returns the current detail URL for the article found by its id.
            return UrlHandler.GetUrl(article, LinkLocation.ArticleDetail);
        }

        /// <summary>
        /// 文章详情（按ArticleID或CustomName），浏览数+1
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public async Task<ArticleDetailViewModel> Detail(ArticleQuery query)
        {
            // Finds the article by ArticleID or CustomName within the requested type; FindArticle
            // throws a 404 when it finds nothing.
            var article = FindArticle(query, query.ArticleType);
            var articleID = article.ArticleID;
            // The view count is raised by a single update statement, where a null count is treated
            // as 0. The same increment is then applied to the object already loaded, so the page
            // shows the new count without a second read.
            await DbContext.UpdateAsync<Article>(a => a.ArticleID == articleID, a => new Article { Views = (a.Views ?? 0) + 1 });
            article.Views = article.Views.ToInt32() + 1;

            var result = new ArticleDetailViewModel();
            result.Article = article;
            result.CustomName = article.CustomName;
            result.RedirectUrl = article.RedirectUrl;
            // FAQs come out in ID order and linked products newest first. Both lists are attached
            // to the article, and the topic block below reuses the FAQs.
            article.ArticleFAQList = await DbContext.Query<ArticleFAQ>().Where(a => a.ArticleID == articleID).OrderBy(a => a.ID).ToListAsync();
            article.ProductList = await DbContext.Query<ArticleProduct>().Where(a => a.ArticleNo == article.ArticleNo).OrderByDesc(a => a.CreateTime).ToListAsync();
            result.TagList = await DbContext.Query<ArticleTag>().Where(a => a.ArticleNo == article.ArticleNo).ToListAsync();
            result.TagList.ForEach(a => a.LinkUrl = UrlHandler.GetUrl(a, LinkLocation.ArticleTag));
            if (article.AuthorID.HasValue)
            {
                result.ArticleAuthor = await DbContext.Query<ArticleAuthor>().FirstOrDefaultAsync(a => a.AuthorID == article.AuthorID);
            }
            // Related articles are the five newest of the same type, leaving out the current
            // article. Unlike the lists, pinned articles are not moved to the front.
            result.RelatedList = ToListItems(EnabledArticles(article.ArticleType).Where(a => a.ArticleID != articleID).OrderByDesc(a => a.PublishTime).Take(5));
            result.RecommendArticles = GetRecommendList(5);

            //关联产品
            var products = new List<ProductEx>();
            // Product details are read in one call for all linked product ids. The results are
            // also collected in products so that they can be post-processed together.
            result.ProductList = productService.GetESProducts(article.ProductList.Select(a => a.ProductID).ToList());
            products.AddRange(result.ProductList);
            //专题产品
            if (article.ProductID.HasValue)
            {
                // A topic article has a main ProductID. Its column rows, in SerialNo order, and
                // its product details make up TopicProduct, which is only set when the product
                // lookup returns something.
                var productID = article.ProductID;
                article.ProductColumnList = await DbContext.Query<ProductColumn>().Where(a => a.ProductID == productID).OrderBy(a => a.SerialNo).ToListAsync();
                var topicProduct = productService.GetESProducts(new List<int?> { productID }).FirstOrDefault();
                if (topicProduct != null)
                {
                    result.TopicProduct = new TopicProduct
                    {
                        Product = topicProduct,
                        ProductColumnList = article.ProductColumnList,
                        ArticleFAQList = article.ArticleFAQList
                    };
                    products.Add(topicProduct);
                }
                // Up to ten related products are chosen from the topic product, the article's
                // category and MFG. They only load for topic articles.
                result.RecommendProducts = await productService.GetRelatedProductList(productID, article.CategoryID, article.MFG, 10);
                products.AddRange(result.RecommendProducts);
            }
            // HandleData runs once over every product gathered above: linked, topic and
            // recommended.
            productService.HandleData(products);
            return result;
        }

        /// <summary>
        /// 帮助中心文章（按CustomName），带帮助菜单
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public ArticleDetailViewModel Help(ArticleQuery query)
        {
            // Help lookups always filter on the "Help" type, whatever ArticleType the query
            // carries.
            var article = FindArticle(query, "Help");
            var result = new ArticleDetailViewModel();
            result.Article = article;
            result.CustomName = article.CustomName;
            result.RedirectUrl = article.RedirectUrl;
            // The menu lists every enabled help article in SerialNo order. The DTO is built after
            // ToList, in memory, where UrlHandler.GetUrl can be called.
            result.MenuList = EnabledArticles("Help").OrderBy(a => a.SerialNo).Select(ListItem).ToList()
                .Select(a => new HelpMenuOutputDto
                {
                    ArticleID = a.ArticleID,
                    ArticleTitle = a.ArticleTitle,
                    SubType = a.SubType,
                    LinkUrl = UrlHandler.GetUrl(a, LinkLocation.ArticleDetail)
                }).ToList();
            return result;
        }

        /// <summary>
        /// 喜欢+1，返回最新喜欢数
        /// </summary>
        /// <param name="articleID"></param>
        /// <returns></returns>
        public int? LikeArticle(Guid? articleID)
        {
            // The update returns the number of rows it changed. A result of 0 means no article has
            // that id, which raises the warning.
            var count = DbContext.Update<Article>(a => a.ArticleID == articleID, a => new Article { Like = (a.Like ?? 0) + 1 });
            if (count == 0)
            {
                throw new Warning(_configData.WarningMsg.txt74);
            }
            // The like count is read back after the update, so the returned number is the stored
            // value.
            return DbContext.Query<Article>().Where(a => a.ArticleID == articleID).Select(a => a.Like).FirstOrDefault();
        }

        #endregion

        #region 评论

        /// <summary>
        /// 提交文章评论（登录用户以其账号署名）
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public string SubmitArticleComments(ArticleComments model)
        {
            // Blank or whitespace-only content is rejected before any database read.
            if (string.IsNullOrWhiteSpace(model.Content))
            {
                throw new Warning(_configData.WarningMsg.txt32);
            }
            // Comments are accepted only for enabled articles.
            var article = DbContext.Query<Article>().FirstOrDefault(a => a.ArticleID == model.ArticleID && a.IsEnabled == true);
            if (article == null)
            {
                throw new Warning(_configData.WarningMsg.txt74);
            }
            // For a signed-in user, the submitted name and email are replaced by the account's
            // NickName and UserName. DelArticleComments later finds the comment through Email ==
            // UserName. Anonymous comments keep whatever name and email were submitted.
            if (_CurrentUser != null)
            {
                model.UserName = _CurrentUser.NickName;
                model.Email = _CurrentUser.UserName;
            }
            // The article title is copied onto the comment row. IsVisible is set to true, so the
            // comment appears in GetArticleCommentsList straight away.
            model.ArticleTitle = article.ArticleTitle;
            model.CreateTime = DateTime.Now;
            model.IsVisible = true;
            DbContext.Insert(model);
            return _configData.SuccessMsg.txt2;
        }

        /// <summary>
        /// 文章评论翻页（只取显示的评论，回复挂在所回复的评论下）
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public ArticleCommentsViewModel GetArticleCommentsList(ArticleQuery query)
        {
            var result = new ArticleCommentsViewModel();
            // Paging counts top-level comments only, meaning those whose ParentCommentsId is null
            // or 0. A page of ten comments stays ten records however many replies they have.
            var plist = DbContext.Query<ArticleComments>()
                .Where(a => a.ArticleID == query.ArticleID && a.IsVisible == true && (a.ParentCommentsId == null || a.ParentCommentsId == 0))
                .OrderByDesc(a => a.CreateTime).ToPageList(query);
            result.ArticleCommentsList = plist.ToList();
            // Replies for every comment on the page are loaded in one extra query, oldest first.
            // Replies to replies are not loaded, because only ids from this page are matched.
            var ids = result.ArticleCommentsList.Select(a => (int?)a.ArticleCommentsID).ToList();
            var children = ids.Any() ? DbContext.Query<ArticleComments>().Where(a => ids.Contains(a.ParentCommentsId) && a.IsVisible == true).OrderBy(a => a.CreateTime).ToList() : new List<ArticleComments>();
            // Each top-level comment receives the replies whose ParentCommentsId equals its own
            // id.
            result.ArticleCommentsList.ForEach(a => a.ChildrenCommentsList = children.Where(c => c.ParentCommentsId == a.ArticleCommentsID).ToList());
            // 评论人邮箱不对外显示
            result.ArticleCommentsList.Concat(children).ToList().ForEach(a => a.Email = null);
            // The record count in the pager covers top-level comments only.
            result.Pager = new Pager { PageIndex = plist.PageIndex, PageSize = plist.PageSize, RecordCount = plist.RecordCount };
            return result;
        }

        /// <summary>
        /// 删除当前登录用户自己的评论
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string DelArticleComments(int? id)
        {
            // Without a signed-in user there is nothing to match, so the call fails with the same
            // warning as a comment that doesn't exist or belongs to someone else.
            var userName = _CurrentUser?.UserName;
            // The delete only hits a comment whose Email equals the caller's UserName. For
            // signed-in authors, SubmitArticleComments stores exactly that value.
            if (string.IsNullOrEmpty(userName) || DbContext.Delete<ArticleComments>(a => a.ArticleCommentsID == id && a.Email == userName) == 0)
            {
                throw new Warning(_configData.WarningMsg.txt75);
            }
            return "ok";
        }

        #endregion

        #region 作者

        /// <summary>
        /// 文章作者详情（文章数、获赞数）
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public async Task<ArticleAuthorDetailViewModel> GetArticleAuthorDetail(ArticleQuery query)
        {
            // FindAuthor throws a 404 when no author matches.
            var author = FindAuthor(query);
            var lang = _Language;
            // A single query reads the Like value of each enabled article by this author in the
            // current language. Its length gives the article count and its sum gives the likes:
            // values 3, 2 and 5 give 3 articles and 10 likes.
            var likes = await DbContext.Query<Article>().Where(a => a.AuthorID == author.AuthorID && a.IsEnabled == true && a.Language == lang).Select(a => a.Like).ToListAsync();
            // The remaining author fields are mapped from the entity.
            var result = author.MapTo<ArticleAuthorDetailViewModel>();
            result.ArticelCount = likes.Count;
            result.ArticelLikeCount = likes.Sum(a => a.ToInt32());
            return result;
        }

        /// <summary>
        /// 文章作者的文章翻页
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public ArticleSearchViewModel GetArticleAuthorArticlePageList(ArticleQuery query)
        {
            // The author is resolved first, by id or name, and the id is written into the query.
            // That way a lookup by name still reaches GetArticleList as an AuthorID filter.
            query.AuthorID = FindAuthor(query).AuthorID;
            return GetArticleList(query);
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 当前语言下已启用的文章（articleType不区分大小写，链接地址是小写的）
        /// </summary>
        private IQuery<Article> EnabledArticles(string articleType)
        {
            // The language is read once per call, so every query built from this one is limited to
            // the session language.
            var lang = _Language;
            // IsEnabled is compared with true explicitly, so rows where it is null are excluded as
            // well.
            var query = DbContext.Query<Article>().Where(a => a.IsEnabled == true && a.Language == lang);
            if (!string.IsNullOrEmpty(articleType))
            {
                // 帮助文章的链接用 company 作路径
                var type = articleType.ToLower() == "company" ? "help" : articleType.ToLower();
                // Both sides are lowercased, so the type match ignores case whatever the database
                // collation is.
                query = query.Where(a => a.ArticleType.ToLower() == type);
            }
            return query;
        }

        /// <summary>
        /// 列表用字段（不含正文）
        /// </summary>
        private static readonly Expression<Func<Article, ArticleEx>> ListItem = a => new ArticleEx
        {
            ArticleID = a.ArticleID,
            ArticleNo = a.ArticleNo,
            ArticleTitle = a.ArticleTitle,
            CustomName = a.CustomName,
            ArticleType = a.ArticleType,
            SubType = a.SubType,
            SerialNo = a.SerialNo,
            PublishTime = a.PublishTime,
            CreateTime = a.CreateTime,
            Language = a.Language,
            Auther = a.Auther,
            AuthorID = a.AuthorID,
            CoverUrl = a.CoverUrl,
            Tag = a.Tag,
            Abstract = a.Abstract,
            Views = a.Views,
            Like = a.Like,
            IsTop = a.IsTop,
            IsHandPick = a.IsHandPick,
            RedirectUrl = a.RedirectUrl
        };

        /// <summary>
        /// Runs the query with the ListItem projection and then gives each row its detail LinkUrl
        /// in memory.
        /// </summary>
        private static List<ArticleEx> ToListItems(IQuery<Article> query)
        {
            // Because ListItem is an expression, it becomes the SQL select, so only the listed
            // columns are read.
            var list = query.Select(ListItem).ToList();
            list.ForEach(a => a.LinkUrl = UrlHandler.GetUrl(a, LinkLocation.ArticleDetail));
            return list;
        }

        /// <summary>
        /// 推荐（置顶）文章
        /// </summary>
        private List<ArticleEx> GetRecommendList(int count)
        {
            // A null type means pinned articles of every type count as recommended, newest first.
            return ToListItems(EnabledArticles(null).Where(a => a.IsTop == true).OrderByDesc(a => a.PublishTime).Take(count));
        }

        /// <summary>
        /// 按ArticleID或CustomName（不区分大小写）取文章，找不到时404
        /// </summary>
        private ArticleEx FindArticle(ArticleQuery query, string articleType)
        {
            // articleType narrows the search, so a CustomName only matches within that type. A
            // null type searches all enabled articles.
            var queryable = EnabledArticles(articleType);
            // ArticleID takes precedence. CustomName is used only when no id is given, and it is
            // compared in lowercase.
            if (query.ArticleID.HasValue)
            {
                queryable = queryable.Where(a => a.ArticleID == query.ArticleID);
            }
            else
            {
                var customName = query.CustomName.ToStringHasNull().ToLower();
                queryable = queryable.Where(a => a.CustomName.ToLower() == customName);
            }
            var article = queryable.FirstOrDefault();
            if (article == null)
            {
                throw new HttpException(404, "not found");
            }
            // The entity is mapped to ArticleEx, and its LinkUrl is built from the entity.
            var result = article.MapTo<ArticleEx>();
            result.LinkUrl = UrlHandler.GetUrl(article, LinkLocation.ArticleDetail);
            return result;
        }

        /// <summary>
        /// 按AuthorID或作者名取作者，找不到时404
        /// </summary>
        private ArticleAuthor FindAuthor(ArticleQuery query)
        {
            ArticleAuthor author;
            // AuthorID takes precedence. Otherwise the name is compared in lowercase, and the
            // first match is taken.
            if (query.AuthorID.HasValue)
            {
                author = DbContext.Query<ArticleAuthor>().FirstOrDefault(a => a.AuthorID == query.AuthorID);
            }
            else
            {
                var name = query.Name.ToStringHasNull().ToLower();
                author = DbContext.Query<ArticleAuthor>().FirstOrDefault(a => a.Name.ToLower() == name);
            }
            if (author == null)
            {
                throw new HttpException(404, "not found");
            }
            return author;
        }

        #endregion
    }
}
