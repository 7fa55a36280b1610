/*
 * Serves paged lists and single records from several log stores: exception, client-side error,
 * operation and trace logs through DbContext, task logs through pubContext, scheduled-job logs
 * through scheduledTaskContext, and data-sync logs through mqCenterContext. Each paged method
 * starts from a query, adds a filter only for criteria the caller supplied, sorts newest first,
 * pages with the query object's paging settings and copies the page into a PageResult with MapTo.
 * The job and sync lists then fill more fields on each item by converting a stored Properties or
 * Params value with ToModel. Business operation logs are handed to the order or RFQ service chosen
 * by log type.
 */
using Chloe;
using Chloe.Extension;
using Chloe.Query;
using Valrelio.Entity;
using Valrelio.Entity.Dtos;
using Valrelio.Entity.Dtos.InputDtos;
using Valrelio.Entity.Dtos.OutputDtos;
using Valrelio.Entity.Enums;
using Valrelio.Entity.ScheduledTask;
using Valrelio.Entity.Model;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Linq;
using Models = Valrelio.Entity.Models;

namespace Valrelio.Domain
{
    public class LogService : AppServiceBase, ILogService
    {
        public PageResult<ExceptionLog> GetExLogPageList(ExceptionLogQuery query)
        {
            // The time window here is half-open: StartTime is inclusive and EndTime exclusive, so
            // with 10:00 and 11:00 an entry stamped 10:00 is returned and one stamped 11:00 is
            // not. Each text criterion is a substring match and is skipped when null or empty.
            PageList<ExceptionLog> pageList = DbContext.Query<ExceptionLog>()
                .WhereIfNotNull(query.StartTime, e => e.CreateTime >= query.StartTime)
                .WhereIfNotNull(query.EndTime, e => e.CreateTime < query.EndTime)
                .WhereIfNotNullOrEmpty(query.RequestIP, e => e.RequestIP.Contains(query.RequestIP))
                .WhereIfNotNullOrEmpty(query.RequestUrl, e => e.RequestUrl.Contains(query.RequestUrl))
                .WhereIfNotNullOrEmpty(query.UserAgent, e => e.UserAgent.Contains(query.UserAgent))
                .WhereIfNotNullOrEmpty(query.Message, e => e.Message.Contains(query.Message))
                .OrderByDesc(e => e.CreateTime)
                .ToPageList(query);
            PageResult<ExceptionLog> pageResult = new PageResult<ExceptionLog>();
            // The PageResult is created empty and then filled by MapTo from the page list.
            pageList.MapTo(pageResult);
            return pageResult;
        }

        public PageResult<Models.ClientSideErrorLog> GetClientSideErrorLogListPage(ClientSideErrorLogQueryViewModel query)
        {
            // Uses the same half-open window and substring filters as the exception list, plus an
            // exact match on Level that is applied only when Level is given.
            PageList<Models.ClientSideErrorLog> pageList = DbContext.Query<Models.ClientSideErrorLog>()
                .WhereIfNotNull(query.StartTime, e => e.CreateTime >= query.StartTime)
                .WhereIfNotNull(query.EndTime, e => e.CreateTime < query.EndTime)
                .WhereIfNotNullOrEmpty(query.RequestUrl, e => e.RequestUrl.Contains(query.RequestUrl))
                .WhereIfNotNullOrEmpty(query.Argument, e => e.Argument.Contains(query.Argument))
                .WhereIfNotNullOrEmpty(query.Message, e => e.Message.Contains(query.Message))
                .WhereIfNotNull(query.Level, e => e.Level == query.Level)
                .OrderByDesc(e => e.CreateTime)
                .ToPageList(query);
            PageResult<Models.ClientSideErrorLog> pageResult = new PageResult<Models.ClientSideErrorLog>();
            pageList.MapTo(pageResult);
            return pageResult;
        }

        public ExceptionLog GetExLog(string id)
        {
            // The string id is converted with ToInt32 before the comparison; the result is null
            // when no row has that id.
            return DbContext.Query<ExceptionLog>().FirstOrDefault(e => e.Id == id.ToInt32());
        }

        public Models.ClientSideErrorLog GetClientSideErrorLog(string id)
        {
            return DbContext.Query<Models.ClientSideErrorLog>().FirstOrDefault(e => e.Id == id.ToInt32());
        }

        public PageResult<OperationLog> GetOptLogPageList(OperationLogQuery query)
        {
            // Adds a substring filter on Arguments; the other filters and the half-open time
            // window match the exception list.
            PageList<OperationLog> pageList = DbContext.Query<OperationLog>()
            .WhereIfNotNull(query.StartTime, e => e.CreateTime >= query.StartTime)
            .WhereIfNotNull(query.EndTime, e => e.CreateTime < query.EndTime)
            .WhereIfNotNullOrEmpty(query.RequestIP, e => e.RequestIP.Contains(query.RequestIP))
            .WhereIfNotNullOrEmpty(query.RequestUrl, e => e.RequestUrl.Contains(query.RequestUrl))
            .WhereIfNotNullOrEmpty(query.UserAgent, e => e.UserAgent.Contains(query.UserAgent))
            .WhereIfNotNullOrEmpty(query.Message, e => e.Message.Contains(query.Message))
            .WhereIfNotNullOrEmpty(query.Arguments, e => e.Arguments.Contains(query.Arguments))
            .OrderByDesc(e => e.CreateTime)
            .ToPageList(query);
            PageResult<OperationLog> pageResult = new PageResult<OperationLog>();
            pageList.MapTo(pageResult);
            return pageResult;
        }

        public OperationLog GetOptLog(string id)
        {
            return DbContext.Query<OperationLog>().FirstOrDefault(e => e.Id == id.ToInt32());
        }

        public PageResult<TraceLog> GetTraceLogPageList(TraceLogQuery query)
        {
            // Uses the same filters and half-open time window as the exception list.
            PageList<TraceLog> pageList = DbContext.Query<TraceLog>()
                .WhereIfNotNull(query.StartTime, e => e.CreateTime >= query.StartTime)
                .WhereIfNotNull(query.EndTime, e => e.CreateTime < query.EndTime)
                .WhereIfNotNullOrEmpty(query.RequestIP, e => e.RequestIP.Contains(query.RequestIP))
                .WhereIfNotNullOrEmpty(query.RequestUrl, e => e.RequestUrl.Contains(query.RequestUrl))
                .WhereIfNotNullOrEmpty(query.UserAgent, e => e.UserAgent.Contains(query.UserAgent))
                .WhereIfNotNullOrEmpty(query.Message, e => e.Message.Contains(query.Message))
                .OrderByDesc(e => e.CreateTime)
                .ToPageList(query);
            PageResult<TraceLog> pageResult = new PageResult<TraceLog>();
            pageList.MapTo(pageResult);
            return pageResult;
        }

        public TraceLog GetTraceLog(string id)
        {
            // As with the other lookups, the string id goes through ToInt32 and a missing row
            // yields null.
            return DbContext.Query<TraceLog>().FirstOrDefault(e => e.Id == id.ToInt32());
        }

        public PageResult<TaskLog> GetTaskLogPageList(TaskLogQuery query)
        {
            // Task logs use pubContext and plain if-blocks rather than the WhereIf helpers; both
            // time bounds are inclusive here, so an entry stamped exactly at EndTime is returned.
            var q = pubContext.Query<TaskLog>();
            if (!string.IsNullOrEmpty(query.LogTitle))
            {
                q = q.Where(a => a.LogTitle.Contains(query.LogTitle));
            }
            if (!string.IsNullOrEmpty(query.LogContent))
            {
                q = q.Where(a => a.LogContent.Contains(query.LogContent));
            }
            // The TaskID filter is added only when TaskID converts to a non-empty Guid, so an
            // empty Guid value lists logs of all tasks.
            if (query.TaskID.ToGuid() != Guid.Empty)
            {
                q = q.Where(a => a.TaskID == query.TaskID);
            }
            if (query.StartTime != null)
            {
                q = q.Where(a => a.CreateTime >= query.StartTime);
            }
            if (query.EndTime != null)
            {
                q = q.Where(a => a.CreateTime <= query.EndTime);
            }
            q = q.OrderByDesc(a => a.CreateTime);

            var pageList = q.ToPageList(query);
            PageResult<TaskLog> result = new PageResult<TaskLog>();
            pageList.MapTo(result);

            return result;
        }

        public TaskLog GetTaskLog(Guid? id)
        {
            // Task logs are looked up by LogID, not by an integer Id, and null is returned when
            // none matches.
            return pubContext.Query<TaskLog>().FirstOrDefault(a => a.LogID == id);
        }

        public PageResult<TaskJobLogListItemDto> GetTaskJobLogPageList(TaskJobLogQueryParam query)
        {
            // Job logs are filtered and sorted on TimeStamp rather than CreateTime, with both
            // bounds inclusive; LogLevel must match Level exactly.
            var q = scheduledTaskContext.Query<TaskJobLog>();
            if (!string.IsNullOrEmpty(query.Message))
            {
                q = q.Where(a => a.Message.Contains(query.Message));
            }
            if (!string.IsNullOrEmpty(query.LogLevel))
            {
                q = q.Where(a => a.Level == query.LogLevel);
            }
            if (query.StartTime != null)
            {
                q = q.Where(a => a.TimeStamp >= query.StartTime);
            }
            if (query.EndTime != null)
            {
                q = q.Where(a => a.TimeStamp <= query.EndTime);
            }
            q = q.OrderByDesc(a => a.TimeStamp);

            var pageList = q.ToPageList(query);
            PageResult<TaskJobLogListItemDto> pageResult = new PageResult<TaskJobLogListItemDto>();
            pageList.MapTo(pageResult);
            // MapTo fills only the fields the DTO shares with the row, so each row's Properties is
            // converted and four fields (Application, ClientIP, UserAgent, RequestUrl) are copied
            // onto the list item with the same Id. A row with no matching item is skipped. Each
            // lookup scans the result list, so a page of 20 rows does up to 20 scans of 20 items.
            pageList.ForEach(log =>
            {
                var res = pageResult.ResultList.FirstOrDefault(r => r.Id == log.Id);
                if (res == null) return;
                var dto = log.Properties.ToModel<TaskJobLogListItemDto>();
                res.Application = dto.Application;
                res.ClientIP = dto.ClientIP;
                res.UserAgent = dto.UserAgent;
                res.RequestUrl = dto.RequestUrl;
            });
            return pageResult;
        }

        public TaskJobLogDto GetTaskJobLogDetail(int id)
        {
            var log = scheduledTaskContext.Query<TaskJobLog>().FirstOrDefault(a => a.Id == id);
            // Returns null when no job log has this id, before any mapping runs.
            if (log == null) return null;
            var dto = log.MapTo<TaskJobLogDto>();
            // Base fields come from the row and five request fields come from Properties;
            // RequestBody is set here but not on the list items.
            var logDto = log.Properties.ToModel<TaskJobLogDto>();
            dto.RequestUrl = logDto.RequestUrl;
            dto.RequestBody = logDto.RequestBody;
            dto.ClientIP = logDto.ClientIP;
            dto.UserAgent = logDto.UserAgent;
            dto.Application = logDto.Application;
            return dto;
        }

        public PageResult<DataSyncLogDto> GetDataSyncLogPage(DataSyncLogQueryParam param)
        {
            // DataType goes through ToInt before the comparison; State matches directly. Both time
            // bounds are inclusive, as in the job log list.
            var q = mqCenterContext.Query<DataSyncLog>()
                .WhereIfNotNull(param.State, d => d.State == param.State)
                .WhereIfNotNull(param.DataType, d => d.DataType == param.DataType.ToInt())
                .WhereIfNotNull(param.StartTime, d => d.CreateTime >= param.StartTime)
                .WhereIfNotNull(param.EndTime, d => d.CreateTime <= param.EndTime)
                .OrderByDesc(d => d.CreateTime);
            var dataSyncLogs = q.ToPageList(param);
            PageResult<DataSyncLogDto> pageresult = new PageResult<DataSyncLogDto>();
            dataSyncLogs.MapTo(pageresult);
            // Each result item is paired with its source row by ID, and the row's Params is read
            // with a shape chosen by DataType. Payment takes the order id and number from
            // PaymentsModel.Payments SourceBillID and SourceBillNo, Order takes them from
            // OrderModel, and RFQ takes OrderID and MsgLog.OrderNo. Any other type leaves OrderId
            // and OrderNo as MapTo set them.
            pageresult.ResultList.ForEach(res =>
            {
                var log = dataSyncLogs.FirstOrDefault(p => p.ID == res.ID);
                if (log == null) return;
                // The enum member is cast to int and passed through ToInt so it can be compared
                // with the item's integer DataType.
                if (res.DataType == ((int)DataSyncEnum.Payment).ToInt())
                {
                    var paymentSyncDataModel = log.Params.ToModel<PaymentSyncDataModel>();
                    res.OrderId = paymentSyncDataModel.PaymentsModel.Payments.SourceBillID.ToGuid();
                    res.OrderNo = paymentSyncDataModel.PaymentsModel.Payments.SourceBillNo;
                }
                else if (res.DataType == ((int)DataSyncEnum.Order).ToInt())
                {
                    var paymentSyncDataModel = log.Params.ToModel<OrderSyncDataModel>();
                    res.OrderId = paymentSyncDataModel.OrderModel.OrderID.ToGuid();
                    res.OrderNo = paymentSyncDataModel.OrderModel.OrderNo;
                }
                else if (res.DataType == ((int)DataSyncEnum.RFQ).ToInt())
                {
                    var paymentSyncDataModel = log.Params.ToModel<RFQSyncDataModel>();
                    res.OrderId = paymentSyncDataModel.OrderID.ToGuid();
                    res.OrderNo = paymentSyncDataModel.MsgLog.OrderNo;
                }
            });
            return pageresult;
        }

        /// <summary>
        /// These two services are set as properties, not created here, and must be assigned before
        /// GetBusinessOperationLog runs for the log type that uses them.
        /// </summary>
        public OrderService _orderService { get; set; }
        public RFQService _rfqService { get; set; }
        public PageResult<BusinessOperationLog> GetBusinessOperationLog(BusinessOperationLogDto dto)
        {
            PageResult<BusinessOperationLog> pageList = new PageResult<BusinessOperationLog>();
            // Both branches forward the same SourceID, Page and Size to the chosen service and map
            // its result into pageList. Any other LogType returns the empty PageResult created
            // above.
            switch (dto.LogType)
            {
                case BusinessOperationLogEnum.RFQLog:
                    _rfqService.GetOperateLog(new OperateLogDto { SourceID = dto.SourceID,Page = dto.Page,Size=dto.Size }).MapTo(pageList);
                    break;
                case BusinessOperationLogEnum.SalesOrderLog:
                    _orderService.GetOperateLog(new OperateLogDto { SourceID = dto.SourceID, Page = dto.Page, Size = dto.Size }).MapTo(pageList);
                    break;
                default:
                    break;
            }
            return pageList;
        }
    }
}
