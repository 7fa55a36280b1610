/*
 * Gives controllers a typed Service property that the container can set through property
 * injection, with a lazy fallback to the current request's service provider.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;

namespace BELRIVEL.Application.Controller
{
    /// <summary>
    /// Web API 控制器基类：Service 为当前请求容器中的业务服务
    /// </summary>
    public abstract class WebApiBaseController<TService> : ControllerBase
    {
        private TService _service;

        /// <summary>
        /// 业务服务（属性注入；未注入时从当前请求的容器取得）
        /// </summary>
        public TService Service
        {
            // GetRequiredService throws if TService is not registered; the resolved service is
            // kept for the rest of this controller instance.
            get => _service ??= HttpContext.RequestServices.GetRequiredService<TService>();
            set => _service = value;
        }
    }
}
