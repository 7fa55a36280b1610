/*
 * Manages stored mailbox settings: a paged search by email fragment, a lookup by ID, a validated
 * save that inserts or updates, and a delete by ID. Every rejected input throws a Warning carrying
 * a message rather than returning an error value. Saving checks that the email is unique before
 * anything is written, and the write goes through a separate entity rather than the incoming
 * model.
 */
using Chloe;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;

namespace Valrelio.Domain
{
    public class MailboxService:AppServiceBase<Mailbox>,IMailboxService
    {
        /// <summary>
        /// When no email fragment is given, no filter is added and the whole Mailbox table is
        /// paged.
        /// </summary>
        public PageResult<Mailbox> GetPageList(MailboxQuery query)
        {
            IQuery<Mailbox> q = DbContext.Query<Mailbox>();
            if(!string.IsNullOrEmpty(query.Email))
            {
                q = q.Where(a => a.Email.Contains(query.Email));
            }
            return q.ToPageList(query).MapTo<PageResult<Mailbox>>();
        }
        public Mailbox GetMailbox(Guid? id)
        {
            // Rejects an ID whose ToGuid value is Guid.Empty before any query runs.
            if(id.ToGuid()==Guid.Empty)
            {
                throw new Warning("未获取到ID");
            }
            Mailbox model = DbContext.Query<Mailbox>().FirstOrDefault(a => a.ID == id);
            if(model==null)
            {
                throw new Warning("未查询到记录");
            }
            return model;
        }
        /// <summary>
        /// Required fields are checked in a fixed order, so the first missing one decides which
        /// Warning is thrown; a non-empty ID selects Update and anything else selects Insert.
        /// </summary>
        public string SaveMailbox(Mailbox model)
        {
            if(model==null)
            {
                throw new Warning("没有需要保存的对象");
            }
            if(string.IsNullOrEmpty(model.Email))
            {
                throw new Warning("请填写邮箱");
            }
            if (string.IsNullOrEmpty(model.Password))
            {
                throw new Warning("请填写密码或授权码");
            }
            if (model.Server.IsEmpty())
            {
                throw new Warning("清闲些服务器地址");
            }
            if (model.Port<=0)
            {
                throw new Warning("请填写端口");
            }
            Mailbox entity = null;
            SQLAction sa = SQLAction.Insert;
            // For an update the record must already exist, and no other record may hold the same
            // email; the ID != model.ID clause lets a record keep its own email.
            if (model.ID.ToGuid() != Guid.Empty)
            {
                entity = DbContext.Query<Mailbox>().FirstOrDefault(p => p.ID == model.ID);
                if (entity == null)
                {
                    throw new Warning("未查询到当前记录");
                }
                if (DbContext.Query<Mailbox>().Where(a => a.Email == model.Email && a.ID != model.ID).Count() > 0)
                {
                    throw new Warning("邮箱重复！");
                }
                sa = SQLAction.Update;

            }
            else
            {
                // For a new record, any existing row with that email blocks the insert.
                if (DbContext.Query<Mailbox>().Where(a => a.Email == model.Email).Count() > 0)
                {
                    throw new Warning("邮箱重复！");
                }
                entity = new Mailbox();
                entity.ID = Guid.NewGuid();
            }

            model.Password = model.Password.Trim();
            model.Server=model.Server.Trim();
            model.Email=model.Email.Trim();

            // The trimmed values from the incoming model are copied onto the loaded or newly
            // created entity, and only that entity is written.
            EntityHandler.CopyObjToObj<Mailbox, Mailbox>(model, entity);

            if (sa == SQLAction.Insert)
            {
                entity.ID = Guid.NewGuid();
                DbContext.Insert(entity);
            }
            else
            {
                DbContext.Update(entity);
            }

            return "保存成功";
        }
        public string DeleteMailbox(Guid? id)
        {
            if (id.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }
            // Deletes the rows matching the ID without loading them first, then returns the
            // success message.
            DbContext.Delete<Mailbox>(a => a.ID == id);
            return "删除成功";
        }
    }
}
