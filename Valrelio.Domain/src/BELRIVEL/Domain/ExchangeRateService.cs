/*
 * Manages one current rate row per currency plus a history table of changes. Both write paths, the
 * admin save and the ERP push, keep the previous rate in LastRate and insert an
 * ExchangeRateRecord. They, and the delete, then call redisService.CacheExchangeRate(true). The
 * push path also posts a markdown message to a configured webhook, after the data has been
 * written.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using BELRIVEL.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using Elasticsearch.Net;
namespace BELRIVEL.Domain
{
    /// <summary>
    /// 汇率设置的数据操作
    /// </summary>
    public class ExchangeRateService : AppServiceBase<ExchangeRate>
    {
        /// <summary>
        /// Assigned from outside; each write method calls it, so it must be set before
        /// SaveExchangeRate, DeleteExchangeRate or PushExchangeRateToMall run.
        /// </summary>
        public RedisService redisService { get; set; }

        /// <summary>
        /// 获取汇率设置分页列表数据
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public PageResult<ExchangeRate> GetList(ExchangeRateQuery query)
        {
            var dbquery = this.DbContext.Query<ExchangeRate>();

            // The currency filter is an exact match; an empty or null currency lists every row,
            // newest CreateTime first.
            if (!string.IsNullOrEmpty(query.Currency))
            {
                dbquery = dbquery.Where(a =>a.Currency == query.Currency);
            }
            dbquery = dbquery.OrderByDesc(a => a.CreateTime);
            var pageList = dbquery.ToPageList(query);
            var result = new PageResult<ExchangeRate>();
            pageList.MapTo(result);
            return result;
        }

        /// <summary>
        /// 获取汇率设置記錄
        /// </summary>
        /// <param name="erid">ID</param>
        /// <returns>返回生成的记录对象</returns>
        public ExchangeRate GetExchangeRate(Guid? erid)
        {
            // ToGuid turns both a null id and Guid.Empty into Guid.Empty, so either is rejected.
            if (erid.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }

            var entity = this.DbContext.Query<ExchangeRate>().Where(a => a.ERID == erid).FirstOrDefault();
            if (entity == null)
            {
                throw new Warning("未查询到记录");
            }
            // Only the returned object gets today's date; this method writes nothing back.
            entity.ExcuteTime = DateTime.Now.Date;
            return entity;
        }

        /// <summary>
        /// 保存汇率设置
        /// </summary>
        /// <param name="exRate"></param>
        /// <returns></returns>
        public string SaveExchangeRate(ExchangeRate exRate)
        {
            if (exRate == null)
            {
                throw new Warning("没有需要保存的对象");
            }
            ExchangeRate entity = null;
            SQLAction type = SQLAction.INSERT;
            // A non-empty ERID means update, and the row must already exist or the save is
            // refused.
            if (exRate.ERID.ToGuid() != Guid.Empty)
            {
                entity = this.DbContext.Query<ExchangeRate>().Where(p => p.ERID == exRate.ERID).FirstOrDefault();
                if (entity == null)
                {
                    throw new Warning("未查询到当前汇率设置记录");
                }
                type = SQLAction.UPDATE;
                // The stored rate moves to LastRate before the new one overwrites it: stored 7.10
                // and saved 7.20 give LastRate 7.10 and Rate 7.20.
                entity.LastRate = entity.Rate;
            }
            else
            {
                // A new row is allowed only when no row has this currency yet, which keeps one
                // rate per currency on insert.
                if (this.DbContext.Query<ExchangeRate>().Where(p => p.Currency == exRate.Currency).FirstOrDefault() != null)
                {
                    throw new Warning("当前币种已设置了汇率，无需重复添加");
                }
                entity = new ExchangeRate();
                entity.ERID = Guid.NewGuid();
                entity.CreateTime = DateTime.Now;
            }

            entity.Currency = exRate.Currency;
            entity.Rate = exRate.Rate;
            entity.ExcuteTime = exRate.ExcuteTime;
            entity.Desc = exRate.Desc;
            
            if (type==SQLAction.INSERT)
            {
                // A first rate has no predecessor, so LastRate starts equal to Rate.
                entity.LastRate = entity.Rate;
                this.DbContext.Insert(entity);

            }else
            {
                this.DbContext.Update(entity);
            }
            //添加更改记录
            ExchangeRateRecord record = new ExchangeRateRecord();
            record.RecordID = Guid.NewGuid();
            // The record is filled from the entity after its values are final, so the history
            // holds what was just written.
            entity.MapTo(record);
            // Assigned after MapTo, so any creation time carried over from the entity is replaced
            // by the record's own time.
            record.CreateTime = DateTime.Now;
            this.DbContext.Insert(record);
            redisService.CacheExchangeRate(true);
            return "保存成功";
        }


        /// <summary>
        /// 删除汇率设置
        /// </summary>
        /// <param name="erid">ID</param>
        /// <returns>返回生成的提示信息</returns>
        public string DeleteExchangeRate(Guid? erid)
        {
            if (erid.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }
            // Matching rows are deleted without first checking that one exists, and their history
            // records are left in place.
            this.DbContext.Delete<ExchangeRate>(a => a.ERID == erid);
            redisService.CacheExchangeRate(true);

            return "删除成功";
        }

        /// <summary>
        /// 获取汇率设置记录分页列表数据
        /// </summary>
        /// <param name="query">汇率设置记录查询条件模型</param>
        /// <returns>返回汇率设置记录查询统一返回模型</returns>
        public PageResult<ExchangeRateRecord> GetRecordPageList(ExchangeRateQuery query)
        {
            // Same filter and newest-first order as GetList, but over the history table.
            var dbquery = this.DbContext.Query<ExchangeRateRecord>();
            if (!string.IsNullOrEmpty(query.Currency))
            {
                dbquery = dbquery.Where(a => a.Currency == query.Currency);
            }
            dbquery = dbquery.OrderByDesc(a => a.CreateTime);
            var pageList = dbquery.ToPageList(query);
            PageResult<ExchangeRateRecord> result = new PageResult<ExchangeRateRecord>();
            pageList.MapTo(result);
            return result;
        }

       /// <summary>
        /// ERP系統推送手動設置的標準匯率  
       /// </summary>
       /// <param name="result"></param>
       /// <returns></returns>
        
        public async Task<string> PushExchangeRateToMall(ErpToMallExchangeRate result)
        {
            if (result == null)
            {
                throw new Warning("没有需要保存的对象");
            }
            // Validation runs before any lookup, so input it rejects never reaches the database.
            result.Validate();
            // Unlike SaveExchangeRate, this path never creates a currency; the row must already
            // exist.
            var entity = this.DbContext.Query<ExchangeRate>().Where(a => a.Currency == result.Currency).FirstOrDefault();
            if (entity == null)
            {
                throw new Warning("未查询到当前币种的汇率设置记录");
            }
            // Captured before MapTo overwrites Rate, so it can go into LastRate and appear in the
            // notification as the old rate.
            var oldRate = entity.Rate;
            // Tracking starts before the pushed values are mapped onto the entity.
            this.DbContext.TrackEntity(entity);

            result.MapTo<ErpToMallExchangeRate, ExchangeRate>(entity);
            entity.LastRate = oldRate;
            this.DbContext.Update(entity);
            // 记录标准汇率变更记录
            ExchangeRateRecord record = new ExchangeRateRecord();
            // Here the history record is filled from the pushed data, not from the entity as in
            // SaveExchangeRate.
            result.MapTo<ErpToMallExchangeRate, ExchangeRateRecord>(record);
            record.RecordID = Guid.NewGuid();
            record.CreateTime = DateTime.Now;
            this.DbContext.Insert(record);
            redisService.CacheExchangeRate(true);
            // By this point the database writes and the cache call are done; any exception while
            // building or posting the notification is swallowed, so the push still reports
            // success.
            try
            {
                //DingTalk 发送钉钉推送。
                // 推送钉钉
                var title = "【汇率变更】-通知";
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendLine($"## <font color='#FF0000'>**{title}**</font>  \n  ");
                stringBuilder.AppendLine("&nbsp;&nbsp;&nbsp;");
                stringBuilder.AppendLine("#### <font face='微软雅黑'>**变更信息:**</font>  \n  ");
                stringBuilder.AppendLine($"> + 币种：{result.Currency}  \n  ");
                stringBuilder.AppendLine($"> + 原汇率：{oldRate}  \n  ");
                stringBuilder.AppendLine($"> + 新汇率：{result.Rate}  \n  ");
                stringBuilder.AppendLine($"> + 时  间：{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}  \n  ");
                stringBuilder.Append($"![screenshot](https://img01.jituwang.com/180309/256707-1P309221S038.jpg)  \n   ##### <font color='#0000FF'>信息技术部</font>  \n  ");
                DingtalkMarkdown dingtalkMarkdown = new DingtalkMarkdown();
                dingtalkMarkdown.markdown.title = title;
                dingtalkMarkdown.markdown.text = stringBuilder.ToString();
                // The webhook address comes from the setting dingtalk_ratealarm_webhook, and the
                // body is the markdown object serialized to JSON.
                await HttpHelper.PostAsync(AppSettingsConfig.GetConfigValue("dingtalk_ratealarm_webhook"), Newtonsoft.Json.JsonConvert.SerializeObject(dingtalkMarkdown));

            }
            catch
            {
                
            }
            return "同步成功";
        }
    }
}
