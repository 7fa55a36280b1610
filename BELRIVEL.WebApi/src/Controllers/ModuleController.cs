/*
 * Provides function-module data under api/Module. The overview list returns synchronously, while
 * module detail and module product list are awaited from the inherited ModuleService. The detail
 * takes one moduleId, and the product list takes a ModuleQuery bound from the query string.
 */
using BELRIVEL.Application.Controller;
using Microsoft.AspNetCore.Mvc;
using Valrelio.Domain;
using TALVARIO.Util;
using System.Threading.Tasks;
using Valrelio.Entity;

namespace BELRIVEL.WebApi.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class ModuleController : WebApiBaseController<ModuleService>
    {
        /// <summary>
        /// 功能模块首页
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("GetModuleListVO")]
        public ModuleListViewModel GetModuleListVO()
        {
            // Takes no input and returns the overview view model directly.
            return Service.GetModuleListVO();
        }

        /// <summary>
        /// 功能模块详情
        /// </summary>
        /// <param name="moduleId"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("GetModuleDetailVO")]
        public async Task<ModuleDetailViewModel> GetModuleDetailVO(int moduleId)
        {
            // moduleId is a non-nullable int, so an omitted query value binds as 0 and is still
            // passed to the service.
            var r = await Service.GetModuleDetailVO(moduleId);
            return r;
        }

        /// <summary>
        /// 功能模块产品列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("GetModuleProductVO")]
        public async Task<ModuleProductViewModel> GetModuleProductVO([FromQuery] ModuleQuery query)
        {
            // All filter and paging values arrive in ModuleQuery, and the awaited view model is
            // returned unchanged.
            var r = await Service.GetModuleProductVO(query);
            return r;
        }
    }
}
