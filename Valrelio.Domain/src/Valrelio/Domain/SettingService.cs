/*
 * Reads and saves the single system settings row as a SettingDto and returns the language list
 * held in Constant. After saving, it refreshes the Redis settings cache through the settable
 * redisService property, which must be assigned before SaveSetting is called.
 */
using Valrelio.Entity;
using Valrelio.Entity.Dtos.OutputDtos;
using TALVARIO.AutoMapper;
using TALVARIO.Util;
using System.Collections.Generic;
using System.Linq;

namespace Valrelio.Domain
{
    public class SettingService : AppServiceBase<Setting>, ISettingService
    {
        public RedisService redisService { get; set; }

        /// <summary>
        /// 获取系统设置语言列表
        /// </summary>
        /// <returns></returns>
        public List<LanguageModel> GetLanguageList()
        {
            return Constant.LanguageList;
        }

        /// <summary>
        /// 获取系统设置
        /// </summary>
        /// <returns></returns>
        public SettingDto GetSetting()
        {
            // Takes the first row with no filter, so it treats the table as holding one settings
            // row. An empty table throws Warning.
            var result = DbContext.Query<Setting>().FirstOrDefault();
            if (result == null)
            {
                throw new Warning("未查询到记录");
            }

            return result.MapTo<SettingDto>();
        }

        /// <summary>
        /// 保存系统设置
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public string SaveSetting(SettingDto model)
        {
            if (model == null)
            {
                throw new Warning("未获取到需要保存的对象!");
            }
            Setting result = null;
            // The row must already exist, so this method only updates and never inserts.
            result = DbContext.Query<Setting>().FirstOrDefault(p => p.SettingID == model.SettingID);
            if (result == null)
                throw new Warning("未查询到当前记录");

            // The loaded row is tracked, then result is replaced by a new Setting mapped from the
            // DTO, and that mapped object is what Update receives.
            DbContext.TrackEntity(result);
            result = model.MapTo<Setting>();
            DbContext.Update(result);

            //刷新缓存
            redisService.CacheSetting(true);
            return "保存成功";
        }
    }
}
