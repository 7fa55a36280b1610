/*
 * Handles product comments under api/Comment. One action returns a paged list bound from the query
 * string, and the other saves a posted Comment entity. Both delegate to the inherited
 * CommentService.
 */
using BELRIVEL.Application.Controller;
using Microsoft.AspNetCore.Mvc;
using Valrelio.Domain;
using TALVARIO.Util;
using Valrelio.Entity;
using BELRIVEL.Application;

namespace BELRIVEL.WebApi.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class CommentController : WebApiBaseController<CommentService> 
    {
        /// <summary>
        /// 评论列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("GetCommentPageList")]
        public CommentSearchViewModel GetCommentPageList([FromQuery] CommentQuery query)
        {
            // CommentQuery fields come from the query string. Paging and filtering happen inside
            // GetCommentPageList.
            return Service.GetCommentPageList(query);
        }

        /// <summary>
        /// 添加产品评论
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("SaveProductComment")]
        public string SaveProductComment(Comment model)
        {

            // The posted body binds directly onto the Comment entity and is passed on. The
            // service's string result becomes the response.
            return Service.SaveProductComment(model);
        }
    }
}
