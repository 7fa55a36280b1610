/*
 * Provides address endpoints under api/Address. Each action passes its route, query or body values
 * unchanged to the inherited Service, an AddressService taken from WebApiBaseController, and
 * returns what that service gives back. The controller keeps no state of its own.
 */
using System.ComponentModel.DataAnnotations;
using BELRIVEL.Application.Controller;
using Microsoft.AspNetCore.Mvc;
using Valrelio.Domain;
using TALVARIO.Util;
using Valrelio.Entity;
using System.Collections.Generic;
using System;

namespace BELRIVEL.WebApi.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class AddressController : WebApiBaseController<AddressService>
    {
        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="addressID"></param>
        /// <param name="model"></param>
        [HttpPost]
        [Route("SaveAddress/{addressID?}")]
        public string SaveAddress(Guid? addressID, AddressInputDto model)
        {
           // The optional route segment lets one endpoint serve both cases: a request to
           // SaveAddress with no ID binds addressID as null, while SaveAddress/{id} binds the
           // Guid.
           return  Service.SaveAddress(addressID, model);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="addressID"></param>
        [HttpDelete]
        [Route("DeleteAddress/{addressID}")]
        public string DeleteAddress(Guid? addressID)
        {
            return Service.DeleteAddress(addressID);
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        [HttpGet]
        [Route("AddressList")]
        public List<AddressInfo> AddressList()
        {
           return Service.AddressList();
        }
        /// <summary>
        /// 获取地址信息
        /// </summary>
        [HttpGet]
        [Route("GetAddress")]
        public AddressInfo GetAddress(Guid? addressID)
        {
            // The GUID comes from the query string rather than the route, unlike the save and
            // delete actions.
            return Service.GetAddress(addressID);
        }

        /// <summary>
        /// 设置默认
        /// </summary>
        /// <param name="dto"></param>
        [HttpPost]
        [Route("SetDefault")]
        public void SetDefault(AddressSetDefInputDto dto)
        {
            // Only the two DTO fields are forwarded, and the action is void, so the caller gets no
            // data back.
            Service.SetDefault(dto.AddressID, dto.AddressType);

        }


    }
}
