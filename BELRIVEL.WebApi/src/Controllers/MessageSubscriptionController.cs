/*
 * Adds a message subscription from a posted MessageSubscription entity and returns the service's
 * string result.
 */
using BELRIVEL.Application.Controller;
using Microsoft.AspNetCore.Mvc;
using Valrelio.Domain;
using TALVARIO.Util;
using Valrelio.Entity;
using Valrelio.Entity.Dtos;

namespace BELRIVEL.WebApi.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class MessageSubscriptionController : WebApiBaseController<MessageSubscriptionService>
    {

        /// <summary>
        /// 添加订阅发布
        /// </summary>
        /// <param name="msg"></param>
        [HttpPost]
        [Route("AddMessageSubscriptionService")]
        public string AddMessageSubscriptionService(MessageSubscription msg)
        {
            // The route name differs from the service method it calls. The entity is forwarded
            // unchanged.
            return Service.AddSubscription(msg);

        }
    }
}
