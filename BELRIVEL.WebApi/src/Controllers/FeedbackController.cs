/*
 * Receives user feedback at api/Feedback/SaveFeedBack and hands it to the inherited
 * FeedbackService.
 */
using BELRIVEL.Application.Controller;
using Microsoft.AspNetCore.Mvc;
using Valrelio.Domain;
using TALVARIO.Util;
using Valrelio.Entity;

namespace BELRIVEL.WebApi.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class FeedbackController : WebApiBaseController<FeedbackService>
    {
        /// <summary>
        /// 问题反馈
        /// </summary>
        /// <param name="model"></param>
        [HttpPost]
        [Route("SaveFeedBack")]
        public string SaveFeedBack(FeedbackInputDto model)
        {
            // The posted DTO is forwarded unchanged, and the service's string result is returned.
            return Service.SaveFeedBack(model);
        }

    }
}
