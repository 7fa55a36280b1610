/*
 * Stores statistic settings and serves paged RFQ statistics. SaveStatisticSetting updates rows
 * that carry an id, inserts the rest, and scales both limit ratios by dividing by 100. It then
 * reloads the whole table into the Redis key "StatisticSetting". GetStatisticSetting reads that
 * key first and, on a miss, fills it from the database, so after either call the key holds the
 * full table.
 */
using Chloe;
using Valrelio.Entity;
using Valrelio.Entity.Dtos.InputDtos;
using Valrelio.Entity.Dtos.OutputDtos;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Valrelio.Domain.IService
{
    public class StatisticService : AppServiceBase, IStatisticService
    {

        #region 统计设置
        /// <summary>
        /// 保存统计设置
        /// </summary>
        /// <param name="statisticSettingDtoList"></param>
        /// <returns></returns>
        public async Task<string> SaveStatisticSetting(List<StatisticSettingDto> statisticSettingDtoList)
        {
            // A null list writes nothing and leaves the cache as it is, yet the method still
            // returns the success text.
            if (statisticSettingDtoList != null)
            {

                foreach (var model in statisticSettingDtoList)
                {
                    // Rows with an id are updated by id, and only the two RFQ values, both ratios
                    // and UpdateTime change; an id that matches no row adds nothing.
                    if (model.Id != null)
                    {
                        await DbContext.UpdateAsync<StatisticSetting>(
                            s => s.Id == model.Id,
                            s => new StatisticSetting
                            {

                                RfqOnlineOrderRefValue = model.RfqOnlineOrderRefValue,
                                RfqOutOfStockRate = model.RfqOutOfStockRate,
                                UpperLimitRatio = model.UpperLimitRatio / 100,
                                LowerLimitRatio = model.LowerLimitRatio / 100,
                                UpdateTime = DateTime.Now
                            }
                        );
                    }
                    else
                    {
                        // A row without an id gets a fresh Guid before mapping.
                        model.Id = Guid.NewGuid();
                        // The mapped ratios are replaced next because the incoming values are
                        // percentages: a submitted 25 is stored as 25 / 100.
                        var dto = model.MapTo<StatisticSetting>();
                        dto.UpperLimitRatio = model.UpperLimitRatio / 100;
                        dto.LowerLimitRatio = model.LowerLimitRatio / 100;
                        dto.CreateTime = DateTime.Now;
                        await DbContext.InsertAsync(dto);
                    }
                }
                //设置缓存
                var savedSettings = await DbContext.Query<StatisticSetting>().ToListAsync();
                // The cache is rebuilt from the full table after every write, so it also holds
                // rows that were not in this request.
                await RedisHelper.SetAsync("StatisticSetting", savedSettings.MapTo<List<StatisticSettingDto>>());
            }
            return "保存成功";
        }

        /// <summary>
        /// 获取统计设置
        /// </summary>
        /// <returns></returns>
        public async Task<List<StatisticSettingDto>> GetStatisticSetting()
        {
            // A cache hit returns the stored ratios, already divided by 100, not the percentages
            // the save method takes.
            if (await RedisHelper.ExistsAsync("StatisticSetting"))
            {
                return await RedisHelper.GetAsync<List<StatisticSettingDto>>("StatisticSetting");
            }
            var query = await DbContext.Query<StatisticSetting>().ToListAsync();
            var statisticSettingDto = query.MapTo<List<StatisticSettingDto>>();
            //设置缓存
            await RedisHelper.SetAsync("StatisticSetting", statisticSettingDto);
            return statisticSettingDto;
        }
        #endregion



        #region RFQ统计

        /// <summary>
        /// RFQ统计列表分页
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public async Task<PageResult<RfqStatisticListItemDto>> GetRfqStatisticListPage(RfqStatisticQueryParam param)
        {
            // The period type must match exactly. Each time bound is applied only when given, and
            // both are exclusive, so a row created exactly at StartTime or EndTime is left out;
            // newest rows come first.
            var outputPageList = await DbContext.Query<RfqStatistic>()
                .Where(r => r.StatisticPeriodType == param.StatisticPeriodType.ToInt())
                .WhereIfNotNull(param.StartTime, r => r.CreateTime > param.StartTime)
                .WhereIfNotNull(param.EndTime, r => r.CreateTime < param.EndTime)
                .OrderByDesc(r => r.CreateTime)
                .ToPageListAsync(param);

            var pageList = outputPageList.MapTo<PageResult<RfqStatisticListItemDto>>();
            return pageList;
        }



        #endregion


    }
}
