/*
 * Publishes article reading and commenting endpoints, and each one forwards to the inherited
 * ArticleService. Most actions bind an ArticleQuery from the query string. Help binds the same
 * type from the route, so its CustomName property is filled from the URL segment. Detail and
 * GetArticleAuthorDetail await their service calls, while the other actions return synchronous
 * results directly. Comment deletion also carries an OptSignature attribute that sets an operation
 * name.
 */
using BELRIVEL.Application.Controller;
using Microsoft.AspNetCore.Mvc;
using Valrelio.Domain;
using TALVARIO.Util;
using Valrelio.Entity;
using BELRIVEL.Application;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace BELRIVEL.WebApi.Controllers
{
    /// <summary>
    /// The class has no route prefix, so every action declares its full path. The
    /// api/company/{CustomName} route below sits outside the api/Article paths used by the other
    /// actions.
    /// </summary>
    [ApiController]
    public class ArticleController : WebApiBaseController<ArticleService>
    {
        /// <summary>
        /// 文章栏目列表
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("api/Article/GetArticleHome")]
        public ArticleHomeViewModel GetArticleHome()
        {
            return Service.GetArticleHome();
        }


        /// <summary>
        /// 文章查询
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("api/Article/GetArticleList")]
        public ArticleSearchViewModel GetArticleList([FromQuery] ArticleQuery query)
        {
            return Service.GetArticleList(query);
        }

        /// <summary>
        /// 最热门标签
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("api/Article/GetTags")]
        public List<ArticleTag> GetTags()
        {
            // A fixed 0 is passed, so callers cannot vary this argument through the endpoint.
            return Service.GetTags(0);
        }

        /// <summary>
        /// 文章详细
        /// </summary>
        /// <param name="articleID"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("api/Article/Detail_Old")]
        public string Detail_Old(Guid articleID)
        {
            // articleID is a non-nullable Guid, so an omitted query value binds as Guid.Empty
            // rather than null. This older variant returns a string instead of a view model.
            return Service.Detail_Old(articleID);
        }

        /// <summary>
        /// 文章详细
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("api/Article/Detail")]
        public async Task<ArticleDetailViewModel> Detail([FromQuery] ArticleQuery query)
        {
            // Awaiting here keeps the request thread free while the service builds the detail view
            // model.
            var r = await Service.Detail(query);
            return r;
        }

        /// <summary>
        /// 喜欢+1
        /// </summary>
        /// <param name="articleID"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("api/Article/LikeArticle/{articleID}")]
        public int? LikeArticle([FromRoute] Guid? articleID)
        {
            // articleID is taken from the path segment. The nullable int from LikeArticle is
            // returned as-is.
            return Service.LikeArticle(articleID);
        }

        /// <summary>
        /// 文章详情
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("api/company/{CustomName}")]
        public ArticleDetailViewModel Help([FromRoute] ArticleQuery query)
        {
            // Because [FromRoute] is applied to a complex type, ArticleQuery properties are filled
            // from route values. For example, /api/company/about sets CustomName to "about" and
            // leaves the other properties at their defaults.
            return Service.Help(query);
        }

        /// <summary>
        /// 文章评论
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("api/Article/SubmitArticleComments")]
        public string SubmitArticleComments(ArticleComments model)
        {

            // The posted body is bound straight onto the ArticleComments entity and handed over
            // unchanged. The service's string result becomes the response.
            return Service.SubmitArticleComments(model);
        }

        /// <summary>
        /// 文章评论翻页
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("api/Article/GetArticleCommentsList")]
        public ArticleCommentsViewModel GetArticleCommentsList([FromQuery] ArticleQuery query)
        {
            // Paging values travel in the same ArticleQuery type used by the list and detail
            // actions, so the service reads whichever fields it needs.
            return Service.GetArticleCommentsList(query);
        }

        /// <summary>
        /// 删除文章评论
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpDelete]
        [Route("api/Article/DelArticleComments/{id}")]
        [OptSignature(OptName = "删除文章评论")]
        public string DelArticleComments(int? id)
        {
            // The nullable id comes from the route and is forwarded unchanged. The attribute above
            // tags this action with an operation name.
            return Service.DelArticleComments(id);
        }

        /// <summary>
        /// 文章作者详情
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("api/Article/GetArticleAuthorDetail")]
        public async Task<ArticleAuthorDetailViewModel> GetArticleAuthorDetail([FromQuery] ArticleQuery query)
        {
            // The author detail is awaited and returned unchanged.
            var r = await Service.GetArticleAuthorDetail(query);
            return r;
        }

        /// <summary>
        /// 文章作者文章
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("api/Article/GetArticleAuthorArticlePageList")]
        public ArticleSearchViewModel GetArticleAuthorArticlePageList([FromQuery] ArticleQuery query)
        {
            // This reuses ArticleSearchViewModel, the same result shape as GetArticleList,
            // filtered to one author's articles by the query.
            return Service.GetArticleAuthorArticlePageList(query);
        }

    }
}
