/*
 * Offers coupon endpoints under api/Coupon backed by the inherited CouponService. One returns a
 * list for customer accounts; the other is an authorized check of a single coupon code against a
 * goods amount and a user.
 */
using BELRIVEL.Application.Controller;
using Microsoft.AspNetCore.Mvc;
using Valrelio.Domain;
using TALVARIO.Util;
using Valrelio.Entity;
using System;
using System.Collections.Generic;
using BELRIVEL.Application;

namespace BELRIVEL.WebApi.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class CouponController  : WebApiBaseController<CouponService> 
    {
        /// <summary>
        /// 优惠券列表
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("GetCouponList")]
        public List<Coupon> GetCouponList()
        {
            // AccountType.Customer is cast to int and fixed here, so this endpoint only asks for
            // the customer account type.
            return Service.GetCouponList((int)AccountType.Customer);
        }

        /// <summary>
        /// 检验并查询优惠券信息
        /// </summary>
        /// <param name="couponCode"></param>
        /// <param name="goodsAmount"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        [ApiAuthorize]
        [HttpGet]
        [Route("CheckAndGetCoupon")]
        public CouponOutputDto CheckAndGetCoupon(string couponCode, decimal? goodsAmount, Guid? userId)
        {
            // The server's local DateTime.Now is supplied as the check time. The last two service
            // arguments are fixed as null and 0, so callers cannot set them. The ApiAuthorize
            // attribute applies to this action only.
            return Service.CheckAndGetCoupon(couponCode, goodsAmount, DateTime.Now, userId, null, 0);
        }


    }
}
