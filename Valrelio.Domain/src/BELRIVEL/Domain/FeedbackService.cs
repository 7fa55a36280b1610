/*
 * Stores customer feedback and handles the emails around it. SaveFeedBack inserts a submission and
 * sends template 1008 to a fixed support mailbox, and admins page, read and delete entries.
 * PreviewReply builds a template 1009 message for one entry. SendReply saves the reply on the
 * entry and sends template 1009 to the customer's address. All mail goes through commonService,
 * which must be set before those methods are called.
 */
using System;
using System.Linq;
using BELRIVEL.Entity;
using TALVARIO.DB;
using TALVARIO.Util;
using TALVARIO.Log;
using TALVARIO.AutoMapper;
using KellermanSoftware.CompareNetObjects;
using System.Web;

namespace BELRIVEL.Domain
{
    /// <summary>
    /// 请求反馈的数据处理类
    /// </summary>
    public class FeedbackService : AppServiceBase<Feedback>
    {
        /// <summary>
        /// 发送回复
        /// </summary>
        public CommonService commonService { get; set; }

        /// <summary>
        /// 获取分页列表数据
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns>分页列表数据</returns>
        public PageResult<Feedback> GetBKPageList(FeedbackQuery query)
        {
            var dbquery = DbContext.Query<Feedback>();
            // Each given filter adds a substring match, and filters given together must all hold.
            if (!string.IsNullOrEmpty(query.Subject))//反馈主题
            {
                dbquery = dbquery.Where(a => a.Subject.Contains(query.Subject));
            }
            if (!string.IsNullOrEmpty(query.Content))//反馈内容
            {
                dbquery = dbquery.Where(a => a.Content.Contains(query.Content));
            }
            if (!string.IsNullOrEmpty(query.Email))//邮箱
            {
                dbquery = dbquery.Where(a => a.Email.Contains(query.Email));
            }
  
            dbquery = dbquery.OrderByDesc(a => a.CreateTime);
            var pageList = dbquery.ToPageList(query);
            // MapTo creates the PageResult here, where the other services fill one they created.
            var result = pageList.MapTo<PageResult<Feedback>>();
            return result;
        }

        /// <summary>
        /// 根据id获取请求反馈
        /// </summary>
        /// <param name="id">id</param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public Feedback GetFeedBack(Guid? id)
        {
            // ToGuid turns both null and Guid.Empty into Guid.Empty, so either is rejected.
            if (id.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取记录ID");
            }
            var FeedBackDto = DbContext.Query<Feedback>().Where(a => a.ID == id).FirstOrDefault();
            if (FeedBackDto == null)
            {
                throw new Warning("未查询到记录");
            }
            return FeedBackDto;
        }

        /// <summary>
        /// 删除请求反馈
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string DeleteFeedBack(Guid? id)
        {
            if (id.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }
            // The delete runs without checking that a row exists, and the same message is returned
            // either way.
            DbContext.Delete<Feedback>(a => a.ID == id);
            return "删除成功";
        }


        /// <summary>
        /// 保存反馈请求
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public string SaveFeedBack(FeedbackInputDto model)
        {
            // The checks run in this order and report the first missing field; whitespace-only
            // values pass because IsNullOrEmpty is used.
            if (string.IsNullOrEmpty(model.Subject))
            {
                throw new Warning("Please select a subject");
            }

            if (string.IsNullOrEmpty(model.Email))
            {
                throw new Warning("Email is required");
            }
            if (string.IsNullOrEmpty(model.Content))
            {
                throw new Warning("Content is required");
            }
     
            Feedback entity = new Feedback();
            model.MapTo(entity);
            // Id and time are set after MapTo, so values from the input cannot override them.
            entity.ID = Guid.NewGuid();
            entity.CreateTime = DateTime.Now;
            DbContext.Insert(entity);

            #region 客户发起留言反馈，发送邮件给客户服务部；后台由客户服务部处理并回复用户邮件。

            // The customer's address, subject and content travel in the template, so the support
            // mailbox receives the customer's message.
            TemplateMessage templateMessage = new TemplateMessage()
            {
                TemplateCode = "1008",
                Email = model.Email,
                Title = model.Subject,
                Content = model.Content,                
                ToAccount = "support@shopmail.example",
            };
            // 发送邮件
            commonService.SendMessage(templateMessage, "", "", true);

            #endregion
            return "With your help and support, we can make things better. Thank you for your support.";
        }

        public TemplateMessage PreviewReply(FeedbackReplyInputDto model)
        {
            // The lookup runs with whatever id is given, so a null or unknown id ends in the "not
            // found" warning.
            var entity = DbContext.Query<Feedback>().Where(a => a.ID == model.ID).FirstOrDefault();
            if (entity == null)
            {
                throw new Warning("未查询到记录");
            }
            TemplateMessage templateMessage = new TemplateMessage()
            {
                TemplateCode = "1009",               
                ToAccount = entity.Email              
            };
            // SendMessage gets false as its last argument here and true in SendReply; the message
            // is returned either way.
            if (templateMessage.ToAccount != null)
            {
                commonService.SendMessage(templateMessage, "", "", false);
            }
            if (entity.Reply.IsNotEmpty())
            {
                // Content is filled only when a reply was saved before, so a fresh entry returns a
                // message without content.
                templateMessage.Content = entity.Reply;
            }
            return templateMessage;

        }
        /// <summary>
        /// 保存回复
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public string SendReply(FeedbackReplyInputDto model)
        {
            var sendTemplateModel = model.Content;
            // Decoding comes before the emptiness check, so content that decodes to whitespace,
            // such as "%20", is rejected; a null Content decodes to null and is rejected too.
            sendTemplateModel = HttpUtility.UrlDecode(sendTemplateModel);

            if (sendTemplateModel.IsEmpty())
            {

                throw new Warning("回复内容不能为空");
            }
            if (model.ID.ToGuid() == Guid.Empty)
            {

                throw new Warning("ID不能为空");
            }
            var entity = DbContext.Query<Feedback>().Where(a => a.ID == model.ID).FirstOrDefault();
            if (entity!=null)
            {
                // Tracking starts before the reply fields change, and Update then writes them.
                DbContext.TrackEntity( entity);
                entity.IsReply = true;
                entity.ReplyTime = DateTime.Now;
                // The decoded text is stored, the same text later passed to SendMessage.
                entity.Reply = sendTemplateModel;

                DbContext.Update<Feedback>(entity);
                
            }     
            else
            {
                throw new Warning("未查询到记录");
            }
            //客服回复邮件通知，发送邮件给用户
            var sender = DbContext.Query<Mailbox>().FirstOrDefault(x => x.Email == "support@shopmail.example");
            TemplateMessage templateMessage = new TemplateMessage()
            {
                TemplateCode = "1009",               
                ToAccount = entity.Email,
                FromAccount = sender.Email
            };
            // 发送邮件
            if (templateMessage.ToAccount != null)
            {
                // The decoded reply goes in as the third argument; no mail is sent when the
                // feedback row has no email address.
                commonService.SendMessage(templateMessage, "", sendTemplateModel,true);
            }
           

            return "发送成功";
        }

    }
}
