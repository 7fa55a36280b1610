/*
 * Three MVC filters that shape API responses into the HttpResult form. The authorization filter
 * rejects requests whose token TokenHandler.ValidateTokenExpired flags, unless the endpoint allows
 * anonymous access. The exception filter turns thrown exceptions into HttpResult objects with a
 * matching HTTP status. The action filter writes an operation log entry with the action arguments
 * before the action runs.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using TALVARIO.Log;
using TALVARIO.Util;
using Valrelio.Domain;

namespace BELRIVEL.Application
{
    /// <summary>
    /// 全局认证：请求带了 Authorization 令牌但令牌无效或已过期时拒绝（401），[AllowAnonymous] 的接口除外；
    /// 不带令牌的访客照常访问。需要登录的接口另加 [ApiAuthorize]
    /// </summary>
    public class WebApiAuthorizeAttribute : Attribute, IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationFilterContext context)
        {
            // Endpoints marked [AllowAnonymous] skip the check even when they carry a flagged
            // token.
            if (context.ActionDescriptor.EndpointMetadata.Any(m => m is IAllowAnonymous))
            {
                return;
            }
            string token = context.HttpContext.Request.Headers.Authorization.ToString();
            // A missing token passes; only a present token for which the check returns true is
            // rejected, and setting context.Result stops the action from running.
            if (!string.IsNullOrEmpty(token) && TokenHandler.ValidateTokenExpired(token))
            {
                var result = new HttpResult();
                result.state = ResultType.error.ToString();
                result.code = 401;
                result.message = "Unauthorized";
                context.Result = new ContentResult()
                {
                    Content = JsonHelper.Serialize(result),
                    ContentType = "application/json"
                };
            }
        }
    }

    /// <summary>
    /// 全局异常处理：业务警告返回 state=warn，HttpException 返回其状态码，其余记日志并返回 500
    /// </summary>
    public class WebApiExceptionFilter : IExceptionFilter
    {
        public void OnException(ExceptionContext context)
        {
            var result = new HttpResult();
            switch (context.Exception)
            {
                // Warning and InvalidInputException are expected business outcomes: they get code
                // 200 and state warn, and no log entry is written.
                case Warning:
                case InvalidInputException:
                    result.code = 200;
                    result.state = "warn";
                    break;
                case HttpException httpException:
                    result.code = httpException.StatusCode;
                    result.state = ResultType.error.ToString();
                    break;
                default:
                    // Only unexpected exceptions are logged, tagged with method, path and query
                    // string.
                    ExLogger.Log($"{context.HttpContext.Request.Method} {context.HttpContext.Request.Path}{context.HttpContext.Request.QueryString}", context.Exception);
                    result.code = 500;
                    result.state = ResultType.error.ToString();
                    break;
            }
            result.message = context.Exception.Message;
            // The HTTP status mirrors result.code; for example, an HttpException with StatusCode
            // 404 yields HTTP 404. ExceptionHandled stops the exception from propagating further.
            context.Result = new ObjectResult(result) { StatusCode = result.code };
            context.ExceptionHandled = true;
        }
    }

    /// <summary>
    /// 操作签名：执行接口前记操作日志（操作名、用户、请求路径及参数）
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class OptSignatureAttribute : Attribute, IActionFilter
    {
        public string OptName { get; set; }

        public void OnActionExecuting(ActionExecutingContext context)
        {
            // Anonymous requests or other identity types give a null name, which leaves that slot
            // empty in the log line.
            var userName = (context.HttpContext.User.Identity as Valrelio.Entity.CustomIdentity)?.Name;
            OptLogger.Log($"{OptName} {userName} {context.HttpContext.Request.Method} {context.HttpContext.Request.Path}", context.ActionArguments);
        }

        public void OnActionExecuted(ActionExecutedContext context)
        {
        }
    }
}
