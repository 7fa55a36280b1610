/*
 * Feeds the home page under api/Home. The home model, autocomplete results and a map object come
 * from the inherited HomeService. Popular searches and featured products come from the injected
 * productService property, each with a fixed list size.
 */
using BELRIVEL.Application.Controller;
using Microsoft.AspNetCore.Mvc;
using Valrelio.Domain;
using TALVARIO.Util;
using System.Threading.Tasks;
using System;
using Valrelio.Entity;
using System.Collections.Generic;

namespace BELRIVEL.WebApi.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class HomeController : WebApiBaseController<HomeService>
    {

        /// <summary>
        /// Assigned by property injection. It must be set before GetPopularSearchesParts or
        /// GetFeaturedProductParts runs.
        /// </summary>
        public ProductService productService { get; set; }

        /// <summary>
        /// 假方法
        /// </summary>
        [HttpGet]
        [Route("Test")]
        public void Test()
        {
        }


        /// <summary>
        /// 首页列表
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("GetHomeModel")]
        public async Task<HomeViewModel> GetHomeModel()
        {
            var r = await Service.GetHomeModel();
            return r;
        }


        /// <summary>
        /// 自动补全
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("Autocomplete")]
        public async Task<AutocompleteViewModel> Autocomplete(string keyword)
        {
            // The keyword is forwarded as received, so empty or missing input is handled by
            // Autocomplete.
            var r = await Service.Autocomplete(keyword);
            return r;
        }

        /// <summary>
        /// 热门型号
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("GetPopularSearchesParts")]
        public List<PopularSearchODto> GetPopularSearchesParts()
        {
            // The size 10 is fixed, so callers cannot change how many popular searches are
            // requested.
            var r = productService.GetPopularSearchesParts(10);
            return r;
        }



        /// <summary>
        /// 热门型号
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("GetFeaturedProductParts")]
        public List<ProductEx> GetFeaturedProductParts()
        {
            // Requests a fixed 50 featured products from the product service.
            var r = productService.GetFeaturedProductList(50);
            return r;
        }

        [HttpGet]
        [Route("GetMaps")]
        public object GetMaps()
        {
            // The untyped object is serialized exactly as the service returns it.
            return Service.GetMaps();
        }

    }
}
