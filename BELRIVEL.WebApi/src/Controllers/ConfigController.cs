/*
 * Returns configuration entries for several codes in one request through the inherited
 * ConfigService.
 */
using BELRIVEL.Application.Controller;
using Microsoft.AspNetCore.Mvc;
using Valrelio.Domain;
using TALVARIO.Util;
using Valrelio.Entity;
using System.Collections.Generic;

namespace BELRIVEL.WebApi.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class ConfigController : WebApiBaseController<ConfigService>
    {
        /// <summary>
        /// 获取配置项
        /// </summary>
        /// <param name="configCodes"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("GetConfigMultipleMap")]
        public List<ConfigOutputDto> GetConfigMultipleMap( string[] configCodes)
        {
            // All requested codes go to the service in one call, and a single list of
            // ConfigOutputDto comes back.
            return Service.GetConfigMultipleMap(configCodes);
        }

    }
}
