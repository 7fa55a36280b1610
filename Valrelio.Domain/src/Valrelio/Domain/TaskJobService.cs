/*
 * Manages TaskJob rows in scheduledTaskContext and keeps a remote scheduler service in step with
 * them over HTTP, at the base address read from the configuration key
 * Valrelio_ScheduledTaskSystem:Host. Listing and detail only read the database. Save, delete and
 * enable also call HandleTaskJob, which turns a status into a remote call: 禁用 sends DELETE to
 * RemoveJob and 运行 sends POST to AddOrUpdateJob, both addressed by job name. Delete and enable
 * call the remote service first and change the database only after a success reply. Save writes
 * the database first and does not check the remote reply. RunTaskJob asks the service for one
 * immediate run and changes nothing stored.
 */
using Chloe;
using Valrelio.Domain.Model;
using Valrelio.Entity;
using Valrelio.Entity.Dtos;
using Valrelio.Entity.Dtos.InputDtos;
using Newtonsoft.Json;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace Valrelio.Domain
{
    public class TaskJobService : AppServiceBase<TaskJob>, ITaskJobService
    {
        /// <summary>
        /// Each filter is added only when it is set, and the filters are combined with AND.
        /// ToPageList then pages the result using the same query object.
        /// </summary>
        public PageResult<TaskJobListItemDto> GetTaskJobList(TaskJobQueryParam query)
        {
            var q = scheduledTaskContext.Query<TaskJob>();
            if (query.Status.HasValue)
            {
                q = q.Where(s => s.Status == query.Status);
            }
            if (!string.IsNullOrEmpty(query.TaskJobName))
            {
                // This is a substring match, so "back" also finds "nightly-backup".
                q = q.Where(s => s.TaskJobName.Contains(query.TaskJobName));
            }
            var pager = q.ToPageList(query);
            var result = new PageResult<TaskJobListItemDto>();
            pager.MapTo(result);
            return result;
        }

        public TaskJobDto GetTaskJobDetail(int taskId)
        {
            var entity=scheduledTaskContext.Query<TaskJob>().FirstOrDefault(s => s.Id == taskId);
            return entity.MapTo<TaskJobDto>();
        }

        public string SaveTaskJob(TaskJobDto model)
        {
            if (!model.Id.HasValue)
            {
                // A new job (one with no Id) must have a name that no other row uses.
                var exist = scheduledTaskContext.Query<TaskJob>().Where(a => a.TaskJobName == model.TaskJobName).Count() > 0;
                if (exist)
                {
                    throw new Warning("任务名称重复");
                }
                model.CreateTime = DateTime.Now;
                scheduledTaskContext.Insert(model.MapTo<TaskJob>());
            }
            else
            {
                // When editing, the job's own row is excluded, so keeping the same name does not
                // count as a clash.
                var exist = scheduledTaskContext.Query<TaskJob>().FirstOrDefault(a => a.TaskJobName == model.TaskJobName && a.Id != model.Id);
                if (exist != null)
                {
                    throw new Warning("任务名称重复");
                }
                var old = scheduledTaskContext.Query<TaskJob>().FirstOrDefault(t => t.Id == model.Id);
                // Remote jobs are keyed by name. On a rename, the job under the old name is
                // removed first, or it would stay scheduled alongside the new one.
                if (old != null && old.TaskJobName != model.TaskJobName)
                {
                    HandleTaskJob(old.TaskJobName, TaskJobStatusEnum.禁用)?.Dispose();
                }
                // Only these columns are written, so CreateTime keeps its stored value.
                scheduledTaskContext.Update<TaskJob>(t => t.Id == model.Id, t=>new TaskJob {TaskJobName =model.TaskJobName, TaskJobDescription=model.TaskJobDescription,CronExpression=model.CronExpression,CronDescription=model.CronDescription,Status=model.Status.ToInt(), UpdateTime = DateTime.Now });
            }
            // HandleTaskJob returns null for any status other than 禁用 and 运行, hence the ?.
            // operator. The reply is disposed without being checked, so a remote failure does not
            // undo the save.
            HandleTaskJob(model.TaskJobName, model.Status)?.Dispose();
            return "保存成功";
        }

        public string DeleteTaskJob(string taskJobName)
        {
            // On a non-success reply, the response body is thrown as the message and the row is
            // kept.
            var response = HandleTaskJob(taskJobName,TaskJobStatusEnum.禁用);
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(response.Content.ReadAsStringAsync().Result);
            }
            response.Dispose();
            scheduledTaskContext.Delete<TaskJob>(s => s.TaskJobName == taskJobName);
            return "删除成功";
        }

        public string EnableTaskJob(string taskJobName, bool isEnable)
        {
            var response = HandleTaskJob(taskJobName, isEnable ? TaskJobStatusEnum.运行:TaskJobStatusEnum.禁用);
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(response.Content.ReadAsStringAsync().Result);
            }
            response.Dispose();
            // Updates every row with this name, and only their Status.
            scheduledTaskContext.Update<TaskJob>(s => s.TaskJobName == taskJobName, s=>new TaskJob { Status = isEnable ? TaskJobStatusEnum.运行.ToInt() : TaskJobStatusEnum.禁用.ToInt() });
            return "操作成功";
        }

        public string RunTaskJob(string taskJobName)
        {
            var Host = Globals.Configuration["Valrelio_ScheduledTaskSystem:Host"];
            var client = new HttpClient { BaseAddress = new Uri(Host) };
            var param = new { taskJobName = taskJobName };
            // The name is sent both in the URL path and as a JSON body.
            var response = client.PostAsync($"api/ScheduledTask/RunJob/{taskJobName}", new StringContent(JsonHelper.ToJsonString(param), Encoding.UTF8, "application/json")).Result;
            client.Dispose();
            if (response.IsSuccessStatusCode)
            {
                return "执行成功";
            }
            else
            {
                throw new Exception(response.Content.ReadAsStringAsync().Result);
            }
        }

        /// <summary>
        /// Sends one remote call for the given status and returns its reply. The caller owns the
        /// reply and must dispose it.
        /// </summary>
        private HttpResponseMessage HandleTaskJob(string taskJobName, TaskJobStatusEnum status)
        {
            var Host = Globals.Configuration["Valrelio_ScheduledTaskSystem:Host"];
            var client = new HttpClient { BaseAddress = new Uri(Host) };
            HttpResponseMessage response = null;
            switch (status)
            {
                case TaskJobStatusEnum.禁用:
                    response = client.DeleteAsync($"api/ScheduledTask/RemoveJob/{taskJobName}").Result;
                    break;
                case TaskJobStatusEnum.运行:
                    var param = new {taskJobName=taskJobName};
                    response = client.PostAsync($"api/ScheduledTask/AddOrUpdateJob/{taskJobName}", new StringContent(JsonHelper.ToJsonString(param), Encoding.UTF8, "application/json")).Result;
                    break;
            }
            // The client is disposed before returning, and the already-read response is handed to
            // the caller.
            client.Dispose();
            return response;
        }
    }
}
