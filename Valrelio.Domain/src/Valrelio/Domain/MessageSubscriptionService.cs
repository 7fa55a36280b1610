/*
 * Stores, lists and deletes email subscriptions. Adding refuses a null message, a null email or an
 * email already on file. It then inserts a new row with a fresh GUID and the current local time.
 * Listing filters by an optional time window and email substring, then pages the rows newest
 * first. Deletion removes rows by SubID and reports the outcome as a message.
 */
using Valrelio.Entity;
using Valrelio.Entity.Dtos.OutputDtos;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;

namespace Valrelio.Domain
{
    public class MessageSubscriptionService : AppServiceBase<MessageSubscription>, IMessageSubscriptionService
    {
        /// <summary>
        /// 添加订阅
        /// </summary>
        public string AddSubscription(MessageSubscription msg)
        {
            MessageSubscription sub = null;

            // A null message and a null Email raise the same warning. An empty string is not null
            // and passes this check.
            if (msg == null || msg.Email == null) throw new Warning(_configData.WarningMsg.txt25);
            
            // The match on Email is exact, so a differently cased or padded address is not seen as
            // a repeat.
            var ismodel = DbContext.Query<MessageSubscription>().Where(s => s.Email == msg.Email).FirstOrDefault();
            if (ismodel != null) throw new Warning(_configData.WarningMsg.txt26);
                
            // Only Email is taken from the input. Any SubID or CreateTime the caller set is
            // replaced.
            sub = new MessageSubscription
            {
                SubID = Guid.NewGuid(),
                Email = msg.Email,
                CreateTime = DateTime.Now,
            };
            DbContext.Insert(sub);
                return _configData.SuccessMsg.txt4;
           
        }
        /// <summary>
        /// 获取订阅分页
        /// </summary>
        public async Task<PageResult<MessageSubscriptionListItemDto>> MessageSubscriptionListPage(MessageSubscriptionListPageQueryViewModel viewModel)
        {
            try
            {
                // StartTime is inclusive and EndTime is exclusive, so a window from one midnight
                // to the next covers exactly one day. A null bound, or a null or empty Email,
                // skips that filter.
                var model = await DbContext.Query<MessageSubscription>()
              .WhereIfNotNull(viewModel.StartTime, m => m.CreateTime >= viewModel.StartTime)
              .WhereIfNotNull(viewModel.EndTime, m => m.CreateTime < viewModel.EndTime)
              .WhereIfNotNullOrEmpty(viewModel.Email, m => m.Email.Contains(viewModel.Email))
              .OrderByDesc(m => m.CreateTime)
              .ToPageListAsync(viewModel);
                return model.MapTo<PageResult<MessageSubscriptionListItemDto>>();
            }
            catch (Exception)
            {
                throw;
            }
        }
        public async Task<string> DelMessageSubscription(Guid id) {
            try
            {
                // DeleteAsync returns the affected row count. Zero means no row had this SubID,
                // and that is returned as a failure message rather than thrown.
                var model = await DbContext.DeleteAsync<MessageSubscription>(m => m.SubID == id);
                return model > 0 ? "删除成功" : "删除失败";
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
