/*
 * Answers GET api/HealthCheck/Ping with "Pong" without touching any service, so a monitor can
 * confirm the app is serving requests.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace BELRIVEL.WebApi.Controllers
{
    [Route("api/[controller]/[action]")]
    [AllowAnonymous]
    public class HealthCheckController : Controller
    {
        [HttpGet]
        public IActionResult Ping(string saveKey = null)
        {
            return Ok("Pong");
        }
    }
}
