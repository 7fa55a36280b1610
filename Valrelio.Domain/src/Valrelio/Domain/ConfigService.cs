/*
 * Manages configuration records and their per-language values. Display reads use a list cached in
 * Redis under the key "Config", filtered by the current language. Listing, loading, saving and
 * deleting work directly against the database through DbContext. Each Config owns ConfigMap rows,
 * one per language: GetConfigMap(Guid?) prepares one row per known language for editing, and
 * SaveConfigMap writes them back. After map edits, the Redis service is asked to cache the config
 * again.
 */
using Valrelio.Domain;
using System;
using System.Collections.Generic;
using System.Linq;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using static Valrelio.Entity.Constant;
using System.Web;

namespace Valrelio.Domain
{
    public class ConfigService : AppServiceBase<Config>, IConfigService
    {
        public RedisService redisService { get; set; }
        public ConfigOutputDto GetConfigMap(string configCode)
        {
            // Reads the whole cached list and keeps only the first entry matching both the code
            // and the inherited _Language, so entries in other languages are never returned.
            var lstConfig = RedisHelper.Get<List<ConfigOutputDto>>("Config");
            return lstConfig.Where(a => a.ConfigCode == configCode && a.Language == _Language).FirstOrDefault();
        }

        public List<ConfigOutputDto> GetConfigMultipleMap(string[] configCodes)
        {
            var lstConfig = RedisHelper.Get<List<ConfigOutputDto>>("Config");
            // Returns every cached entry whose code appears in configCodes for the current
            // language; codes with no match simply add nothing.
            return lstConfig.Where(a => configCodes.Contains(a.ConfigCode) && a.Language == _Language).ToList();
        }

        public PageResult<Config> GetList(ConfigQuery query)
        {
            var entities = DbContext.Query<Config>();
            // Both filters are exact matches and apply only when non-empty, so an empty query
            // pages through every Config ordered by SerialNo.
            if (!string.IsNullOrEmpty(query.ConfigName))
                entities = entities.Where(a => a.ConfigName == query.ConfigName);
            if (!string.IsNullOrEmpty(query.ConfigCode))
                entities = entities.Where(a => a.ConfigCode == query.ConfigCode);
            entities = entities.OrderBy(a => a.SerialNo);
            PageList<Config> pageList = entities.ToPageList(query);

            PageResult<Config> pageResult = new PageResult<Config>();
            pageList.MapTo(pageResult);
            return pageResult;
        }
        public Config GetConfig(Guid? ConfigID)
        {
            if (ConfigID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }

            // Returns the Config with this ID. If none exists, it throws a Warning instead of
            // returning null.
            var model = DbContext.Query<Config>().Where(a => a.ConfigID == ConfigID).FirstOrDefault();
            if (model == null)
            {
                throw new Warning("未查询到记录");
            }
            return model;
        }

        public Guid? SaveConfig(Config model)
        {
            if (model == null)
            {
                throw new Warning("没有需要保存的对象");
            }
            Config entity = null;
            SQLAction action = SQLAction.Insert;

            // A non-empty ConfigID means update, and the row must already exist; an empty one
            // builds a new entity stamped with CreateTime.
            if (model.ConfigID.ToGuid() != Guid.Empty)
            {
                entity = DbContext.Query<Config>().Where(p => p.ConfigID == model.ConfigID).FirstOrDefault();
                if (entity == null)
                {
                    throw new Warning("未查询到当前记录");
                }
                action = SQLAction.Update;
            }
            else
            {
                entity = new Config
                {
                    ConfigID = Guid.NewGuid(),
                    CreateTime = DateTime.Now
                };
            }

            model.CopyObjToObj(entity);

            // On insert, a fresh ConfigID is set after the copy, so the returned ID is the one
            // actually inserted.
            if (action == SQLAction.Insert)
            {
                entity.ConfigID = Guid.NewGuid();
                DbContext.Insert(entity);
            }
            else
            {
                DbContext.Update(entity);
            }
            return entity.ConfigID;
        }

        public string DeleteConfig(Guid? configID)
        {
            if (configID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }
            // Removes the Config and all ConfigMap rows that reference it, so no language values
            // are left behind for a deleted ID.
            DbContext.Delete<Config>(a => a.ConfigID == configID);
            DbContext.Delete<ConfigMap>(a => a.ConfigID == configID);
            return "删除成功";
        }
        /// <summary>
        /// 加载多语言数据显示信息
        /// </summary>
        public ConfigEx GetConfigMap(Guid? configID)
        {
            // Produces exactly one ConfigMap per entry in Constant.LanguageList. A stored row is
            // reused when its language matches (the first one if there are several); otherwise a
            // blank row with no MapID is added. Stored rows for languages not in the list are
            // dropped.
            ConfigEx model = new ConfigEx();
            List<ConfigMap> newMapList = new List<ConfigMap>();
            List<ConfigMap> mapList = new List<ConfigMap>();

            if (configID.ToGuid() == Guid.Empty)
            {
                throw new Warning("没有获取到ID");
            }
            var config = DbContext.Query<Config>().Where(a => a.ConfigID == configID).FirstOrDefault();
            if (config == null)
            {
                throw new Warning("未查询到记录");
            }

            config.MapTo(model);

            mapList = DbContext.Query<ConfigMap>().Where(a => a.ConfigID == configID).ToList();
            Constant.LanguageList.ForEach(a =>
            {
                var map = mapList.FirstOrDefault(m => m.Language == a.Language);
                if (map != null)
                {
                    map.LanguageCN = a.LanguageCN;
                }
                else
                {
                    map = new ConfigMap
                    {
                        Language = a.Language,
                        LanguageCN = a.LanguageCN

                    };
                }
                newMapList.Add(map);
            });

            model.ConfigMaps = newMapList;
            return model;
        }
        /// <summary>
        /// 保存多语言数据
        /// </summary>
        public string SaveConfigMap(ConfigEx model)
        {
            // Unlike the other methods, this compares the ID to Guid.Empty directly rather than
            // through ToGuid.
            if (model.ConfigID == Guid.Empty)
            {
                throw new Warning("没有获取到ID");
            }
            var config = DbContext.Query<Config>().Where(a => a.ConfigID == model.ConfigID).FirstOrDefault();
            if (config == null)
            {
                throw new Warning("未查询到记录");
            }
            var oldMapAll = DbContext.Query<ConfigMap>().Where(a => a.ConfigID == config.ConfigID);

            model.ConfigMaps.ForEach(a =>
            {
                // Rows without a MapID are the blank rows made by GetConfigMap(Guid?), so they are
                // inserted under this config with a new MapID.
                if (a.MapID.ToGuid() == Guid.Empty)
                {
                    var map = new ConfigMap
                    {
                        ConfigID = config.ConfigID,
                        MapID = Guid.NewGuid(),
                        Language = a.Language,
                        ConfigValue = (config.DataType != (int)ConfigDataType.RichText) ? (a.ConfigValue ?? "") : HttpUtility.UrlDecode(a.ConfigValue ?? "")
                    };
                    DbContext.Insert(map);
                }
                else
                {
                    // Only maps belonging to this config are searched, so a MapID from another
                    // config, or an unknown one, is skipped silently.
                    var oldMap = oldMapAll.FirstOrDefault(m => m.MapID == a.MapID);
                    if (oldMap != null)
                    {
                        // The row is tracked before its value changes, so the following Update
                        // works from the tracked state.
                        DbContext.TrackEntity(oldMap);
                        oldMap.ConfigValue = (config.DataType != (int)ConfigDataType.RichText) ? (a.ConfigValue ?? "") : HttpUtility.UrlDecode(a.ConfigValue ?? "");
                        DbContext.Update(oldMap);
                    }
                }
            });
            // Runs once, after every map has been written.
            redisService.CacheConfig(true);
            return "";
        }
    }
}
