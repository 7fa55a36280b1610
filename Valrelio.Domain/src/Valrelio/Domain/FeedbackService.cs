/*
 * Stores user feedback and lets staff list, view, delete and answer it. Replies and new-feedback
 * notices go out as template messages through CommonService. Answering records the reply text,
 * marks the row as replied and time-stamps it before the mail is sent.
 */
using Chloe;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Linq;

namespace Valrelio.Domain
{
    public class FeedbackService : AppServiceBase<Feedback>
    {
        public CommonService commonService { get; set; }

        /// <summary>
        /// The Subject, Content and Email filters are substring matches, and each non-empty one is
        /// ANDed in. Results come newest first and paged.
        /// </summary>
        public PageResult<Feedback> GetBKPageList(FeedbackQuery query)
        {
            var q = DbContext.Query<Feedback>();
            if (!string.IsNullOrEmpty(query.Subject))
            {
                q = q.Where(a => a.Subject.Contains(query.Subject));
            }
            if (!string.IsNullOrEmpty(query.Content))
            {
                q = q.Where(a => a.Content.Contains(query.Content));
            }
            if (!string.IsNullOrEmpty(query.Email))
            {
                q = q.Where(a => a.Email.Contains(query.Email));
            }
            
            q = q.OrderByDesc(a => a.CreateTime);
            return q.ToPageList(query).MapTo<PageResult<Feedback>>();
        }
        public Feedback GetFeedBack(Guid? id)
        {
            if (id.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取记录ID");
            }
            var model = DbContext.Query<Feedback>().FirstOrDefault(a => a.ID == id);
            if (model == null)
            {
                throw new Warning("未查询到记录");
            }
            return model;
        }
        public string DeleteFeedBack(Guid? id)
        {
            if (id.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }
            // As with rate deletion, a missing row is not detected.
            DbContext.Delete<Feedback>(a => a.ID == id);
            return "删除成功";
        }

        /// <summary>
        /// 前台反馈
        /// </summary>
        public string SaveFeedBack(FeedbackInputDto model)
        {
            // The checks run in order Subject, Email, Content, so only the first missing field is
            // reported.
            if (string.IsNullOrEmpty(model.Subject))
            {
                throw new Warning(_configData.WarningMsg.txt70);
            }
            if (string.IsNullOrEmpty(model.Email))
            {
                throw new Warning(_configData.Validate.txt2);
            }
            if (string.IsNullOrEmpty(model.Content))
            {
                throw new Warning(_configData.Validate.txt20);
            }
            var entity = new Feedback();
            model.MapTo(entity);
            entity.ID = Guid.NewGuid();
            entity.CreateTime = DateTime.Now;
            DbContext.Insert(entity);

            // Template 1008 goes to the fixed support account, with the submitter's address
            // carried in Email.
            TemplateMessage message = new TemplateMessage
            {
                TemplateCode = "1008",
                Email = model.Email,
                Title = model.Subject,
                Content = model.Content,
                ToAccount = "support@mall.example"
            };
            commonService.SendMessage(message, "", "", true);
            return "ok";
        }
        /// <summary>
        /// 预览回复
        /// </summary>
        public TemplateMessage PreviewReply(FeedbackReplyInputDto model)
        {
            // If the ID is unknown, a warning is raised.
            var data = DbContext.Query<Feedback>().FirstOrDefault(a => a.ID == model.ID);
            if (data == null)
            {
                throw new Warning("未查询到记录");
            }
            TemplateMessage message = new TemplateMessage
            {
                TemplateCode = "1009",
                ToAccount = data.Email
            };
            // SendMessage receives the message before Content is set. Any stored reply then
            // replaces whatever Content holds, and when there is none Content is left as the call
            // returned it.
            if (message.ToAccount != null)
            {
                commonService.SendMessage(message, "", "", false);
            }
            if (data.Reply.IsNotEmpty())
            {
                message.Content = data.Reply;
            }
            return message;
        }

        /// <summary>
        /// 发送回复
        /// </summary>
        public string SendReply(FeedbackReplyInputDto model)
        {
            var content = model.Content;
            // Decoding comes before the empty check, so encoded input such as "Hello%20there" is
            // stored as "Hello there". The content check also runs before the ID check.
            content = System.Web.HttpUtility.UrlDecode(content);
            if (content.IsEmpty())
            {
                throw new Warning("回复内容不能为空");
            }
            if (model.ID.ToGuid() == Guid.Empty)
            {
                throw new Warning("ID不能为空");
            }
            var data = DbContext.Query<Feedback>().FirstOrDefault(a => a.ID == model.ID);
            // If no feedback matches the ID, a warning is raised before anything is updated.
            if (data != null)
            {
                // Tracking before the assignments lets the update carry the reply fields set
                // below.
                DbContext.TrackEntity(data);
                data.IsReply = true;
                data.ReplyTime = DateTime.Now;
                data.Reply = content;
                DbContext.Update(data);
            }
            else
            {
                throw new Warning("未查询到记录");
            }
            var EmailBox = DbContext.Query<Mailbox>().FirstOrDefault(a => a.Email == "support@mall.example");
            TemplateMessage message = new TemplateMessage
            {
                TemplateCode = "1009",
                ToAccount = data.Email,
                FromAccount = EmailBox.Email
            };
            if (message.ToAccount != null)
            {
                // The decoded reply is passed as the third argument, and the last flag is true
                // where PreviewReply passes false.
                commonService.SendMessage(message, "", content, true);
            }
            return "发送成功";
        }
    }
}
