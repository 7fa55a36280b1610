/*
 * Groups miscellaneous lookups under api/Common: countries, dictionary lines, exchange rates,
 * promotions, handling charges, generated identifiers, company data and language packs. Most
 * actions forward to the inherited CommonService. Dictionary lines use the separately injected
 * _dictService instead. GetLangPack reads the Redis cache directly after checking the language
 * against Constant.LanguageList. GetTID, GetCID and GetUID differ only in their routes, since all
 * three return Service.GetGUID().
 */
using BELRIVEL.Application.Controller;
using Microsoft.AspNetCore.Mvc;
using Valrelio.Domain;
using TALVARIO.Util;
using Valrelio.Entity;
using System;
using System.Collections.Generic;

namespace BELRIVEL.WebApi.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class CommonController : WebApiBaseController<CommonService>
    {
        /// <summary>
        /// This property is assigned from outside rather than through the base class. It must be
        /// set before GetDictLineByCode runs, because that action calls it without a null check.
        /// </summary>
        public DictService _dictService { get; set; }

        /// <summary>
        /// 国家列表
        /// </summary>
        /// <param name="onlyEnabled"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("GetCountryList")]
        public List<Region> GetCountryList(bool onlyEnabled = true)
        {
            // A request that omits onlyEnabled passes true to GetCountryList.
            return Service.GetCountryList(onlyEnabled);
        }

        /// <summary>
        /// 字典
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("GetDictLineByCode")]
        public List<DictLine> GetDictLineByCode(string code)
        {
            // The dictionary code is forwarded unchanged, and the lines found for it are returned
            // as a list.
            var list = _dictService.GetDictLineList(code);
            return list;

        }

        /// <summary>
        /// 获取汇率
        /// </summary>
        /// <param name="fromCurrency"></param>
        /// <param name="toCurrency"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("CalcExchangeRate")]
        public decimal CalcExchangeRate(string fromCurrency, string toCurrency)
        {
            // Both currency codes are passed as plain strings. The service returns the rate as a
            // decimal.
            return Service.CalcExchangeRate(fromCurrency, toCurrency);
        }
        /// <summary>
        /// 促销活动
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("GetPromotionList")]
        public List<PromotionOutputDto> GetPromotionList()
        {
            // The promotion list is returned as the service builds it, with no filtering here.
            return Service.GetPromotionList();
        }

        /// <summary>
        /// 计算易办费
        /// </summary>
        /// <param name="paymentMethod"></param>
        /// <param name="pendingAmount"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("CalcHandlingcharge")]
        public decimal CalcHandlingcharge(string paymentMethod, decimal pendingAmount)
        {
            // pendingAmount is a non-nullable decimal, so an omitted value binds as 0 before the
            // charge is calculated.
            return Service.CalcHandlingcharge(paymentMethod, pendingAmount);
        }

        /// <summary>
        /// 获取友商标识
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("GetTID")]
        public string GetTID()
        {
            // Calls the same service method as GetCID and GetUID, so the three routes return
            // values produced the same way.
            return Service.GetGUID();
        }

        /// <summary>
        /// 获取客户标识
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("GetCID")]
        public string GetCID()
        {
            // Same call as GetTID.
            return Service.GetGUID();
        }

        /// <summary>
        /// 获取用户标识
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("GetUID")]
        public string GetUID()
        {
            // Same call as GetTID.
            return Service.GetGUID();
        }

        /// <summary>
        /// 获取会话标识
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("GetSID")]
        public string GetSID()
        {
            // Unlike the other identifier routes, this one uses a separate service method.
            return Service.GetSID();
        }
        /// <summary>
        /// 获取企业详细信息
        /// </summary>
        [HttpGet]
        [Route("GetCompany")]
        public Company GetCompany(Guid? companyID)
        {
            // A nullable companyID is forwarded as given, including null when the query omits it.
            return Service.GetCompany(companyID);
        }

        /// <summary>
        /// 初始化企业和联系人
        /// </summary>
        [HttpPost]
        [Route("InitCompanyAndContact")]
        public Company InitCompanyAndContact()
        {
            // Takes no input. The posted request only triggers creation inside the service, which
            // returns the resulting Company.
            return Service.InitCompanyAndContact();
        }

        /// <summary>
        /// 获取语言包
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("GetLangPack")]
        public object GetLangPack(string language)
        {
            // Only languages listed in Constant.LanguageList reach the cache. Any other value,
            // including null or empty, returns null, which ASP.NET Core sends as 204 No Content.
            if (!Constant.LanguageList.Exists(a => a.Language == language))
            {
                return null;
            }
            // The language string itself is the cache key, so a listed language such as "xx" reads
            // the entry stored under "xx". The value is returned untyped and serialized as found.
            return RedisCacheUtil.Get<object>(language);
        }
    }
}
