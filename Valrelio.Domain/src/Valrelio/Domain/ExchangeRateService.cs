/*
 * Maintains one exchange-rate row per currency, with an audit row written on every change. The
 * exchange-rate table is read through paged queries, and the history table through a separate
 * paged query. Saves and pushes from the ERP record the previous rate in LastRate and insert an
 * ExchangeRateRecord copy. They also refresh the Redis rate cache through RedisService. A push
 * also sends a DingTalk markdown notice, and any failure of that notice is ignored.
 */
using Chloe;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System.Net.Http;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Valrelio.Domain
{
    public class ExchangeRateService : AppServiceBase<ExchangeRate>
    {
        public RedisService redisService { set; get; }
        /// <summary>
        /// Gives every rate row when Currency is null or empty, otherwise only exact matches,
        /// newest CreateTime first, paged by the query's own paging values.
        /// </summary>
        public PageResult<ExchangeRate> GetList(ExchangeRateQuery query)
        {
            var q = DbContext.Query<ExchangeRate>();

            if (!string.IsNullOrEmpty(query.Currency))
            {
                q = q.Where(a => a.Currency == query.Currency);
            }

            q = q.OrderByDesc(a => a.CreateTime);
            var pageList = q.ToPageList(query);
            var pageResult = new PageResult<ExchangeRate>();
            pageList.MapTo(pageResult);
            return pageResult;
        }
        /// <summary>
        /// ExcuteTime on the returned object is overwritten with today's date at midnight, whatever
        /// value is stored.
        /// </summary>
        public ExchangeRate GetExchangeRate(Guid? erid)
        {
            if (erid.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }
            var model = DbContext.Query<ExchangeRate>().FirstOrDefault(a => a.ERID == erid);
            if (model == null)
            {
                throw new Warning("未查询到记录");
            }
            model.ExcuteTime = DateTime.Now.Date;
            return model;
        }
        /// <summary>
        /// A non-empty ERID means update and an empty one means insert. On update, LastRate takes
        /// the stored Rate before Rate is overwritten, so stored 6.5 saved as 7.0 gives LastRate
        /// 6.5 and Rate 7.0. An insert of 7.0 gives LastRate 7.0.
        /// </summary>
        public string SaveExchangeRate(ExchangeRate exRate)
        {
            if (exRate == null)
            {
                throw new Warning("没有需要保存的对象");
            }
            ExchangeRate result = null;
            SQLAction action = SQLAction.Insert;
            if (exRate.ERID.ToGuid() != Guid.Empty)
            {
                result = DbContext.Query<ExchangeRate>().FirstOrDefault(p => p.ERID == exRate.ERID);
                if (result == null)
                {
                    throw new Warning("未查询到当前汇率设置记录");
                }
                action = SQLAction.Update;
                result.LastRate = result.Rate;
            }
            else
            {
                // The duplicate-currency check runs only on the insert path.
                var model = DbContext.Query<ExchangeRate>().FirstOrDefault(p => p.Currency == exRate.Currency);
                if (model != null)
                {
                    throw new Warning("当前币种已设置了汇率，无需重复添加");
                }
                result = new ExchangeRate();
                result.ERID = Guid.NewGuid();
                result.CreateTime = DateTime.Now;
            }
            result.Currency = exRate.Currency;
            result.Rate = exRate.Rate;
            result.ExcuteTime = exRate.ExcuteTime;
            result.Desc = exRate.Desc;
            if (action == SQLAction.Insert)
            {
                result.LastRate = result.Rate;
                DbContext.Insert(result);
            }
            else {
                DbContext.Update(result);
            }
            // Every successful save adds a history row copied from the saved entity.
            ExchangeRateRecord record = new ExchangeRateRecord();
            record.RecordID = Guid.NewGuid();
            result.MapTo(record);
            // This is set after MapTo so the history row carries its own creation time, not the
            // copied one.
            record.CreateTime = DateTime.Now;
            DbContext.Insert(record);
            // Runs after the database writes so the cache reflects the new rates.
            redisService.CacheExchangeRate();
            return "保存成功";
        }
        public string DeleteExchangeRate(Guid? erid)
        {
            if (erid.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }
            // The affected-row count is not checked, so an ID with no row still reports success.
            DbContext.Delete<ExchangeRate>(a => a.ERID == erid);
            redisService.CacheExchangeRate();
            return "删除成功";
        }
        #region 兑换记录
        /// <summary>
        /// Same filtering and ordering as GetList, but over the history rows written by the save,
        /// delete-free push paths.
        /// </summary>
        public PageResult<ExchangeRateRecord> GetRecordPageList(ExchangeRateQuery query)
        {
            var q = DbContext.Query<ExchangeRateRecord>();

            if (!string.IsNullOrEmpty(query.Currency))
            {
                q = q.Where(a => a.Currency == query.Currency);
            }

            q = q.OrderByDesc(a => a.CreateTime);
            var pageList = q.ToPageList(query);
            var pageResult = new PageResult<ExchangeRateRecord>();
            pageList.MapTo(pageResult);
            return pageResult;
        }
        #endregion

        public async Task<string> PushExchangeRateToMall(ErpToMallExchangeRate result)
        {
            if (result == null)
            {
                throw new Warning("没有需要保存的对象");
            }
            // Validation runs before any lookup.
            result.Validate();
            // The pushed currency must already have a rate row. If it doesn't, a warning is
            // thrown.
            var model = DbContext.Query<ExchangeRate>().FirstOrDefault(a => a.Currency == result.Currency);
            if (model == null)
            {
                throw new Warning("未查询到当前汇率设置记录");
            }
            // Captured before MapTo replaces Rate with the pushed value, so it can become LastRate
            // and appear as the old rate in the notice.
            var OldRate = model.Rate;
            // Tracking starts before the pushed fields are copied in, so the context holds the
            // values as loaded.
            DbContext.TrackEntity(model);
            result.MapTo(model);
            model.LastRate = OldRate;
            DbContext.Update(model);
            var entity = new ExchangeRateRecord();
            result.MapTo(entity);
            entity.RecordID = Guid.NewGuid();
            entity.CreateTime = DateTime.Now;
            DbContext.Insert(entity);
            redisService.CacheExchangeRate();
            // The database and cache changes are already done here, and any exception from
            // building or posting the notice is swallowed. The method therefore returns its
            // success text even when the notice fails.
            try
            {
                var _title = "【汇率变更】-通知";

                var sb = new StringBuilder();
                sb.AppendLine($"## <font color='#FF0000'>**{_title}**</font>  \n  ");
                sb.AppendLine($"&nbsp;&nbsp;&nbsp;");
                sb.AppendLine($"#### <font face='微软雅黑'>**变更信息:**</font>  \n  ");
                sb.AppendLine($"> + 币种：{result.Currency}  \n  ");
                sb.AppendLine($"> + 原汇率：{OldRate}  \n  ");
                sb.AppendLine($"> + 新汇率：{result.Rate}  \n  ");
                sb.AppendLine($"> + 时  间：{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}  \n  ");
                sb.Append("![screenshot](https://img01.jituwang.com/180309/256707-1P309221S038.jpg)  \n   ##### <font color='#0000FF'>运维IT部</font>  \n  ");
                var postModel = new DingtalkMarkdown();
                postModel.markdown.title = _title;
                postModel.markdown.text = sb.ToString();

                // The webhook address comes from configuration, and the body is the serialized
                // markdown model.
                await HttpHelper.PostAsync(
                    AppSettingsConfig.GetConfigValue("dingtalk_ratealarm_webhook"),
                    Newtonsoft.Json.JsonConvert.SerializeObject(postModel));
            }
            catch {
            }
            return "同步成功";
        }
    }
}
