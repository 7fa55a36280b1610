/*
 * Handles system messages. It provides a paged search by title, lookup by ID, validated insert or
 * update, deletion by ID, and a list of enabled messages published in the last three months.
 * Failed checks throw Warning with a message for the user.
 */
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Valrelio.Domain
{
    public partial class SysMessageService : AppServiceBase<SysMessage>, ISysMessageService
    {
        public PageResult<SysMessage> GetPageList(MessageQuery query)
        {
            var q = DbContext.Query<SysMessage>();

            if (!string.IsNullOrEmpty(query.Title))
            {
                q = q.Where(a => a.Title.Contains(query.Title));
            }
            q = q.OrderByDesc(a => a.CreateTime);

            return q.ToPageList(query).MapTo<PageResult<SysMessage>>();
        }


        public SysMessage GetSysMessage(Guid? id)
        {
            // Rejects any ID that ToGuid turns into Guid.Empty before querying.
            if (id.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }

            SysMessage list = DbContext.Query<SysMessage>().FirstOrDefault(a => a.ID == id);

            if (list == null)
            {
                throw new Warning("未查询到记录");
            }

            return list;
        }

        public Guid? SaveSysMessage(SysMessage model)
        {
            if (model == null)
            {
                throw new Warning("没有需要保存的对象");
            }

            if (string.IsNullOrEmpty(model.Title)) {
                throw new Warning("请填写标题");
            }

            if (string.IsNullOrEmpty(model.Content))
            {
                throw new Warning("请填写内容");
            }


            SysMessage temp = null;
            SQLAction action = default;
            // A non-empty ID must match a stored record, and the save then becomes an update.
            // Otherwise a fresh entity with a new ID is built.
            if (model.ID.ToGuid() != Guid.Empty)
            {
                temp = DbContext.Query<SysMessage>().FirstOrDefault(p => p.ID == model.ID);
                if (temp == null)
                {
                    throw new Warning("未查询到当前记录");
                }
                action = SQLAction.Update;
            }
            else
            {
                temp = new SysMessage();
                temp.ID = Guid.NewGuid();
            }

            #region Message properties handler

            //fill data.
            EntityHandler.CopyObjToObj(model, temp);
            if (action == SQLAction.Insert)
            {
                temp.ID = Guid.NewGuid();
            }
            // A CreateTime already present after the copy is kept, and only a missing one is set
            // to now.
            temp.CreateTime = temp.CreateTime ?? DateTime.Now;

            //save or update model.
            if (action == SQLAction.Insert)
            {
                DbContext.Insert(temp);
            }
            else
            {
                DbContext.Update(temp);
            }

            #endregion

            return temp.ID;
        }


        public string DeleteSysMessage(Guid? id)
        {
            if (id.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }

            DbContext.Delete<SysMessage>(a => a.ID == id);
            return "删除成功";
        }

        public List<SysMessage> GetSysMessageList()
        {
            // The enabled and publish-time filters run in the query, and the newest-first sort
            // runs in memory. The cut-off is three calendar months before the current local time,
            // taken from AddMonths(-3).
            return DbContext.Query<SysMessage>().Where(a => a.IsEnabled == true && a.PublishTime>DateTime.Now.AddMonths(-3)).ToList().OrderByDescending(a=>a.PublishTime).ToList();            
        }
    }
}
