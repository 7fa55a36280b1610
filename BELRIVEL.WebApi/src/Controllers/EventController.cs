/*
 * Accepts event registrations and post-event questionnaires under api/Event. Both actions are
 * marked AllowAnonymous, so no signed-in user is required. Both await the inherited EventService
 * and return no data.
 */
using BELRIVEL.Application.Controller;
using Microsoft.AspNetCore.Mvc;
using Valrelio.Domain;
using TALVARIO.Util;
using Valrelio.Entity;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;

namespace BELRIVEL.WebApi.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class EventController : WebApiBaseController<EventService>
    {
        /// <summary>
        /// 活动注册
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        [AllowAnonymous]
        [HttpPost]
        [Route("register")]
        public async Task Register(AddEventDto dto)
        {
            // The returned Task carries no value, so success gives an empty response. An exception
            // from Register propagates to the pipeline.
            await Service.Register(dto);
        }

        /// <summary>
        /// 活动反馈
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        [AllowAnonymous]
        [HttpPost]
        [Route("questionnaire")]
        public async Task Questionnaire(AddQuestionnaireDto dto)
        {
            // The lowercase questionnaire route maps to AddQuestionnaire on the service.
            await Service.AddQuestionnaire(dto);
        }
    }
}
