/*
 * Prepares each request before the rest of the pipeline runs. The Authorization header becomes a
 * user principal when the token resolves to a user, and the request-scoped DataAccessor receives
 * language, currency, user, company and cart values. A separate extension adds a pipeline step
 * that writes a trace line after the response when a Redis flag asks for it. VirtualPathConfig
 * only holds a configured path string.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using TALVARIO.Util;
using Valrelio.Domain;
using Valrelio.Entity;

namespace BELRIVEL.Application
{
    /// <summary>
    /// 请求入口：有效令牌（请求头 Authorization）对应的用户设为 HttpContext.User；
    /// 把语言（请求头 Language，默认 English）、币种（请求头 Currency，默认 USD）、购物车（Cookie CartID）与当前用户写入本请求的 DataAccessor
    /// </summary>
    public class HttpRequestMiddleware
    {
        public const string DefaultLanguage = "English";
        public const string DefaultCurrency = "USD";

        private readonly RequestDelegate _next;

        public HttpRequestMiddleware(RequestDelegate next)
        {
            _next = next;
        }

        public async Task InvokeAsync(HttpContext context)
        {
            string token = context.Request.Headers.Authorization.ToString();
            // An empty header skips token parsing; a token that yields no user leaves
            // HttpContext.User unchanged, so the request continues as anonymous.
            UserIdentity user = string.IsNullOrEmpty(token) ? null : TokenHandler.GetUserInfoByAuth(token);
            if (user != null)
            {
                context.User = new CustomPrincipal(new CustomIdentity(user, token, "Token", ClaimTypes.Name, ClaimTypes.Role));
            }

            // Resolved from RequestServices; with the per-scope registration, services resolved
            // later from the same request scope share this instance and see the values set below.
            var dataAccessor = context.RequestServices.GetRequiredService<DataAccessor>();
            string language = context.Request.Headers["Language"].ToString();
            string currency = context.Request.Headers["Currency"].ToString();
            // Missing or empty headers fall back to English and USD.
            dataAccessor.Language = string.IsNullOrEmpty(language) ? DefaultLanguage : language;
            dataAccessor.Currency = string.IsNullOrEmpty(currency) ? DefaultCurrency : currency;
            dataAccessor.UserID = user?.UserID;
            dataAccessor.CompanyID = user?.CompanyID;
            // A missing or malformed CartID cookie gives null instead of an error.
            dataAccessor.CartID = Guid.TryParse(context.Request.Cookies["CartID"], out var cartID) ? cartID : null;

            await _next(context);
        }
    }

    public static class MiddlewareExtensions
    {
        /// <summary>
        /// 请求跟踪日志
        /// </summary>
        public static IApplicationBuilder UseMiddleware(this IApplicationBuilder app)
        {
            // Redis 标志 EnabledTrace（RedisService.CacheTraceFlag）为 1 时记录
            return app.Use(async (context, next) =>
            {
                // Logging runs after next(), so the status code written is the one the rest of the
                // pipeline produced.
                await next();
                if (RedisHelper.Exists("EnabledTrace") && RedisHelper.Get<int>("EnabledTrace") == 1)
                {
                    TALVARIO.Log.TraceLogger.Log($"{context.Request.Method} {context.Request.Path}{context.Request.QueryString} {context.Response.StatusCode}");
                }
            });
        }
    }

    /// <summary>
    /// 虚根路径配置（配置项 VirtualPath）
    /// </summary>
    public class VirtualPathConfig
    {
        public string VirtualPath { get; set; }
    }
}
