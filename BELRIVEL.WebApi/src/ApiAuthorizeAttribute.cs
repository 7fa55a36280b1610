/*
 * Rejects requests from unauthenticated users by replacing the action result with a serialized
 * HttpResult whose state is error and whose code is 401. Authenticated requests pass through with
 * the result left untouched.
 */
using System;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using TALVARIO.Util;

namespace BELRIVEL.WebApi
{
    /// <summary>
    /// Api认证授权 
    /// </summary>
    public class ApiAuthorizeAttribute : Attribute, IAuthorizationFilter
    {

        public ApiAuthorizeAttribute()
        {
            
        }

        public void OnAuthorization(AuthorizationFilterContext context)
        {
            if (!context.HttpContext.User.Identity!.IsAuthenticated)
            {
                var result = new HttpResult();
                result.state = ResultType.error.ToString();
                result.code = 401;
                result.message = "Unauthorized";
                // Assigning Result short-circuits the action. The 401 lives only in the JSON body,
                // because the ContentResult's StatusCode is left unset.
                context.Result = new ContentResult()
                {
                    Content = JsonHelper.Serialize(result)
                };
            }
        }

    }
}
