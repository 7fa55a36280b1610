/*
 * Returns category lists for different page areas by calling GetCategoryList on the inherited
 * CategoryService with an integer location value. The navigation endpoints cast a CategoryLocation
 * member to int, and the general list passes 0. Two further endpoints return a
 * ParentCategoryViewModel: one synchronously from an OldParentCategoryQuery, the other awaited
 * from a ParentCategoryQuery. Both queries are bound from the query string.
 */
using BELRIVEL.Application.Controller;
using Microsoft.AspNetCore.Mvc;
using Valrelio.Domain;
using TALVARIO.Util;
using Valrelio.Entity;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BELRIVEL.WebApi.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class CategoryController : WebApiBaseController<CategoryService>
    {
        /// <summary>
        /// 导航栏栏目列表 
        /// </summary>
        /// <returns></returns> 
        [HttpGet]
        [Route("Navigation")]
        public List<PCategoryOutputDto> Navigation()
        {
            // The enum is cast to int because GetCategoryList takes an integer location.
            // HeaderMenu selects the top navigation.
            var list = Service.GetCategoryList((int)CategoryLocation.HeaderMenu);
            return list;
        }

        /// <summary>
        /// 左侧导航栏栏目列表 
        /// </summary>
        /// <returns></returns> 
        [HttpGet]
        [Route("NavigationForBanner")]
        public List<PCategoryOutputDto> NavigationForBanner()
        {
            // The same call as Navigation, but with the HomeWin location.
            var list = Service.GetCategoryList((int)CategoryLocation.HomeWin);
            return list;
        }

        /// <summary>
        /// 首页列表
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("GetCategoryList")]
        public List<PCategoryOutputDto> GetCategoryList()
        {
            // Passes 0 where the other list endpoints pass a CategoryLocation value cast to int.
            var list = Service.GetCategoryList(0);
            return list;
        }
        /// <summary>
        /// 根据自定义名称获取数据
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("GetParentCategory_Old")]
        public ParentCategoryViewModel GetParentCategory_Old([FromQuery] OldParentCategoryQuery query)
        {
            // The older lookup runs synchronously with its own query type.
            var r = Service.GetParentCategory_Old(query);
            return r;
        }

        /// <summary>
        /// 根据ID获取数据
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("GetParentCategory")]
        public async Task<ParentCategoryViewModel> GetParentCategory([FromQuery] ParentCategoryQuery query)
        {
            // The newer lookup awaits the service and returns the same view model type as
            // GetParentCategory_Old.
            var r = await Service.GetParentCategory(query);
            return r;
        }
    }
}
