/*
 * Serves manufacturer data under api/Manufacturer from the inherited ManufacturerService: a
 * navigation list, a filtered list, the same data grouped by index, and two single lookups. The
 * older lookup takes a numeric mfgid and runs synchronously. The newer lookup takes a custom name
 * and is awaited. List queries bind a ManufacturerQuery from the query string.
 */
using BELRIVEL.Application.Controller;
using Microsoft.AspNetCore.Mvc;
using Valrelio.Domain;
using TALVARIO.Util;
using Valrelio.Entity;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BELRIVEL.WebApi.Controllers
{

    [Route("api/[controller]")]
    [ApiController]
    public class ManufacturerController : WebApiBaseController<ManufacturerService>
    {
        /// <summary>
        /// 导航栏品牌列表
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("GetNavigation")]
        public List<ManufacturerEx> GetNavigation()
        {
            // Takes no parameters; the navigation list is decided entirely by the service.
            return Service.GetNavigation();
        }

        /// <summary>
        /// 品牌列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("GetManufacturerList")]
        public List<ManufacturerEx> GetManufacturerList([FromQuery] ManufacturerQuery query)
        {

            // The query's filters are applied by GetManufacturerList, and the list is returned
            // unchanged.
            var list = Service.GetManufacturerList(query);
            return list;
        }

        /// <summary>
        /// 品牌列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("GetAllManufacturerGroupByIndex")]
        public List<ManufacturerGroup> GetAllManufacturerGroupByIndex([FromQuery] ManufacturerQuery query)
        {
            // Uses the same ManufacturerQuery as GetManufacturerList but returns the results as
            // ManufacturerGroup entries.
            var list = Service.GetAllManufacturerGroupByIndex(query);
            return list;
        }

        /// <summary>
        /// 根据ID获取实体
        /// </summary>
        /// <param name="mfgid"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("GetManufacturer_Old")]
        public ManufacturerEx GetManufacturer_Old(int mfgid)
        {
            // mfgid is a non-nullable int, so an omitted value binds as 0 rather than failing.
            var r = Service.GetManufacturer_Old(mfgid);
            return r;
        }

        /// <summary>
        /// 根据自定义名称获取实体 
        /// </summary>
        /// <param name="customName"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("GetManufacturer")]
        public async Task<ManufacturerEx> GetManufacturer(string customName)
        {
            // Looks up by custom name instead of numeric ID, awaiting the service before returning
            // the ManufacturerEx.
            ManufacturerEx r = await Service.GetManufacturer(customName);
            return r;
        }

    }
}
