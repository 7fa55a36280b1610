/*
 * Returns one page of site map records, newest first, and maps that page to site map output DTOs.
 * Two filters are optional: one on the site map type and one on a substring of the file name.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Valrelio.Entity;
using Valrelio.Entity.Dtos.OutputDtos;
using Microsoft.AspNetCore.Mvc;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;

namespace Valrelio.Domain
{
    public class SiteMapService : AppServiceBase<SiteMap>, ISiteMapService
    {
        public async Task<ActionResult<PageResult<SiteMapDto>>> GetSiteMapPage(SiteMapQueryParam param)
        {
            // WhereIf adds a filter only when its condition holds. A null type or an empty file
            // name leaves that column unfiltered, and the type is compared as the integer that
            // ToInt gives.
            var result = await this.pubContext.Query<SiteMap>().WhereIf(param.SiteMapType != null, s => s.SiteMapType == param.SiteMapType.ToInt())
                                                        .WhereIf(!param.FileName.IsNullOrEmpty(), s => s.FileName.Contains(param.FileName))
                                                        .OrderByDesc(s=>s.CreateTime)
                                                        .ToPageListAsync(param);
            return result.MapTo<PageResult<SiteMapDto>>(); ;
        }
    }
}
