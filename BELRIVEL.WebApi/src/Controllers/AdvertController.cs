/*
 * Serves one read endpoint, api/Advert/GetAdvert, which returns the AdvertEx that the inherited
 * AdvertService builds for an advert code.
 */
using System.ComponentModel.DataAnnotations;
using BELRIVEL.Application.Controller;
using Microsoft.AspNetCore.Mvc;
using Valrelio.Domain;
using TALVARIO.Util;
using Valrelio.Entity;

namespace BELRIVEL.WebApi.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class AdvertController : WebApiBaseController<AdvertService>
    {
        /// <summary>
        /// 获取广告信息
        /// </summary>
        /// <param name="advertCode"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("GetAdvert")]
        public AdvertEx GetAdvert(string advertCode)
        {
            // The code is forwarded unchanged, and any lookup rules are applied by GetAdvertEx.
            return Service.GetAdvertEx(advertCode);
        }

    }
}
