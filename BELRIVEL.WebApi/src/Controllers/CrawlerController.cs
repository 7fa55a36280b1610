/*
 * Exposes two checks under api/Crawler, both awaited from the inherited CrawlerService. One asks
 * whether a URL may be accessed and returns a nullable error code. The other turns a submitted
 * human-verification token into a SiteVerifyRes.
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
    public class CrawlerController : WebApiBaseController<CrawlerService>
    {


        /// <summary>
        /// 爬虫访问权限验证
        /// </summary>
        /// <param name="url"></param>
        /// <param name="sid"></param>
        /// <param name="verify"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("CheckAccessPermission")]
        public async Task<int?> CheckAccessPermission(string url, string sid = "", bool verify = false)
        {
            // An omitted sid defaults to "" and verify to false. The third service argument is
            // fixed here and cannot be set by the caller.
            var errCode = await Service.CheckAccessPermission(url, sid, "", verify);
            return errCode;
        }

        /// <summary>
        /// 人机验证
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("ExecuteSiteVerify")]
        public async Task<SiteVerifyRes> ExecuteSiteVerify(string token)
        {
            // Under [ApiController], a simple string parameter binds from the query string, so
            // token is read from the URL even though the action is POST.
            var r = await Service.ExecuteSiteVerify(token);
            return r;
        }




    }
}
