/*
 * Records client-side data through the inherited SysMessageService: browser error reports and
 * click records. Each is posted to an action-named route under api/Log.
 */
using BELRIVEL.Application.Controller;
using Valrelio.Entity.Dtos;
using Valrelio.Domain;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace BELRIVEL.WebApi.Controllers
{
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class LogController : WebApiBaseController<SysMessageService>
    {
        [HttpPost]
        public async Task<ActionResult> LogClientSideError(ClientSideErrorDto clientSideErrorDto)
        {
            // Ok with an empty string is returned only after the write completes, so the client
            // learns nothing beyond success.
            await Service.AddLogClientSideError(clientSideErrorDto);
            return Ok("");
        }

        [HttpPost]
        public async Task<ActionResult> E3DClickRecord(E3DClickRecordDto dto)
        {
            await Service.AddE3DClickRecordAsync(dto);
            // Follows the same pattern as LogClientSideError: await the write, then return an
            // empty Ok.
            return Ok("");
        }
    }
}
