/*
 * Lists, reads, saves, deletes and changes the status of SysTask rows in pubContext, with no
 * remote calls. SaveTask picks insert or update by whether TaskID converts to Guid.Empty, and in
 * both cases rejects a TaskName already used by another row.
 */
using Chloe;
using Valrelio.Domain.Model;
using Valrelio.Entity;
using TALVARIO.DB;
using TALVARIO.AutoMapper;
using TaskStatus = Valrelio.Entity.TaskStatus;
using TALVARIO.Util;
using System;
using System.Linq;

namespace Valrelio.Domain
{
    public class TaskService : AppServiceBase<SysTask>, ITaskService
    {
        public PageResult<SysTask> GetTaskList(TaskQuery query)
        {
            var q = pubContext.Query<SysTask>();
            if (query.Status.HasValue)
            {
                q = q.Where(s => s.Status == query.Status);
            }
            if (!string.IsNullOrEmpty(query.TaskName))
            {
                q = q.Where(s => s.TaskName.Contains(query.TaskName));
            }
            var pager = q.ToPageList(query);
            var result = new PageResult<SysTask>();
            pager.MapTo(result);
            return result;
        }

        public SysTask GetDetail(Guid? taskId)
        {
            
            var entity = pubContext.Query<SysTask>().FirstOrDefault(s => s.TaskID == taskId);
            return entity;
        }

        public string SaveTask(SysTask model)
        {
            // A null or empty TaskID both count as a new task.
            if (model.TaskID.ToGuid() == Guid.Empty)
            {
                var exist = pubContext.Query<SysTask>().Where(a => a.TaskName == model.TaskName).Count() > 0;
                if (exist)
                {
                    throw new Warning("任务名称重复");
                }
                model.CreateTime = DateTime.Now;
                // The key is generated here, so whatever id the caller sent is replaced.
                model.TaskID = Guid.NewGuid();
                pubContext.Insert(model);
            }
            else
            {
                // Excludes the task's own row, so an unchanged name passes the check.
                var exist = pubContext.Query<SysTask>().Where(a => a.TaskName == model.TaskName && a.TaskID != model.TaskID).Count() > 0;
                if (exist)
                {
                    throw new Warning("任务名称重复");
                }
                var task = pubContext.Query<SysTask>().FirstOrDefault(s => s.TaskID == model.TaskID);
                // If no row has this id, nothing is written, yet the success message is still
                // returned.
                if (task != null)
                {
                    // Only the fields assigned below are copied from model, so CreateTime keeps
                    // its stored value.
                    pubContext.TrackEntity(task);
                    task.Assembly = model.Assembly;
                    task.Class = model.Class;
                    task.Expression = model.Expression;
                    task.Desc = model.Desc;
                    task.Remark = model.Remark;
                    task.Status = model.Status;
                    task.TaskName = model.TaskName;
                    task.UpdateTime = DateTime.Now;
                    pubContext.Update(task);
                }
            }
            return "保存成功";
        }

        public string DelTask(Guid? taskId)
        {
            // A null id converts to Guid.Empty and is rejected here as well.
            if (taskId.ToGuid() == Guid.Empty)
            {
                throw new Warning("没有删除的条目");
            }
            pubContext.Delete<SysTask>(s => s.TaskID == taskId);
            return "删除成功";
        }

        public string UpTaskStatus(Guid? taskId, TaskStatus? status)
        {
            // A null status makes the (int) cast throw InvalidOperationException before anything
            // is updated.
            pubContext.Update<SysTask>((s)=> s.TaskID==taskId, s => new SysTask { Status = (int)status });
            return "操作成功";
        }
    }
}
