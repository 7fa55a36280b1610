/*
 * Stores, pages and marks chat messages addressed to the current user, and forwards outgoing
 * messages and cache-clear requests to an IM service whose base URL comes from the "valrelio_im"
 * setting. Reads load all of the current user's messages into memory, then page and count them
 * there. When forwarding a message throws, the message is saved locally instead, so its recipient
 * can still read it through GetChatMsgAsync.
 */
using Valrelio.Domain.Common;
using Valrelio.Entity;
using Valrelio.Entity.Dtos;
using TALVARIO.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Valrelio.Domain
{
    /// <summary>
    /// 聊天消息服务
    /// </summary>
    public class ChatService : AppServiceBase<ChatHubMsgLog>, IChatService
    {
        /// <summary> 查询聊天消息列表 </summary>
        /// <param name="index">第几页</param>
        /// <returns></returns>
        public async Task<ChutMessageModel> GetChatMsgAsync(int? index)
        {
            const int pageSize = 10;
            // The page index is 1-based; null, zero or negative values all select the first page.
            // For example, index 3 gives pageIndex 2, which skips 20 rows.
            int pageIndex = !index.HasValue ? 0 : (index.Value <= 0 ? 0 : index.Value - 1);
            // Every message for the user is fetched, and paging, sorting and counting then happen
            // in memory on this list.
            var data = await DbContext.Query<ChatHubMsgLog>().Where(x => x.SendTo == _CurrentUser.UserID.ToString()).ToListAsync();
            // Rows are sorted by ID descending before skipping, so page 1 holds the highest IDs.
            // OrderItems is stored as JSON text and is converted back to a list here.
            var pageList = data.Select(x => new ChutMsgDataModel()
            {
                ID = x.ID,
                MsgType = x.MsgType,
                State = x.State,
                OrderNo = x.OrderNo,
                OrderItems = x.OrderItems.ToModel<List<OrderItemModel>>(),
                Title = x.Title,
                Content = x.Content,
                CreateTime = x.CreateTime
            }).OrderByDescending(x => x.ID).Skip(pageIndex * pageSize).Take(pageSize).ToList();
            // The unread count covers every message for the user, not just the current page.
            int unReadNum = data.Where(x => x.State == (int)MsgLogStateEnum.UnRead).ToList().Count;

            // For example, 23 messages give 23 / 10 = 2.3, which rounds up to 3 pages; no messages
            // give 0 pages.
            return new ChutMessageModel()
            {
                ChutMessages = pageList,
                UnReadNum = unReadNum,
                TotalNum = data.Count,
                TotalPageNum = Math.Ceiling((decimal)data.Count / (decimal)pageSize).ToInt32()
            };
        }

        /// <summary> 消息持久化保存 </summary>
        public async Task AddChatMsgAsync(MsgLogDto dto)
        {
            var hubMsg = new ChatHubMsgLog()
            {
                SendFrom = dto.SendFrom,
                SendTo = dto.SendTo,
                Title = dto.Title,
                OrderNo = dto.OrderNo,
                OrderItems = dto.OrderItems.ToJsonString(),
                Content = dto.Content,
                MsgType = dto.MsgType
            };
            // State and CreateTime are not set here, so they take whatever default the entity or
            // database supplies.
            await DbContext.InsertAsync<ChatHubMsgLog>(hubMsg);
        }

        /// <summary> 更新消息状态</summary>
        /// <param name="dto">消息通用数据</param>
        /// <returns></returns>
        public async Task UpdateChatMsgStateAsync(ChatMsgReadDto dto)
        {
            // Filtering on SendTo drops any requested ID that does not belong to the current user.
            var messagesLogs = await DbContext.Query<ChatHubMsgLog>().Where(x => x.SendTo == _CurrentUser.UserID.ToString() && dto.Ids.Contains(x.ID)).ToListAsync();
            if (messagesLogs == null || messagesLogs.Count == 0)
            {
                return;
            }

            var ids = messagesLogs.Select(x => x.ID).ToList();
            int state = (int)dto.StateEnum;
            // The update uses the filtered IDs rather than dto.Ids, so only the user's own
            // messages change.
            await DbContext.UpdateAsync<ChatHubMsgLog>(x => ids.Contains(x.ID), x => new ChatHubMsgLog() { State = state });
        }

        /// <summary> 发送消息 </summary>
        public async Task SendChatMessage(MsgLogDto dto)
        {
            // Serialized outside the try block so the catch block can log the same payload.
            string param = JsonConvert.SerializeObject(dto);
            try
            {
                string netUrl = AppSettingsConfig.GetConfigValue("valrelio_im");
                await HttpHelper.PostAsync(netUrl + "/api/ChatHub/SendMsg", param);
            }
            catch (Exception e)
            {
                //对断网消息做持久化保存
                await AddChatMsgAsync(dto);
                TALVARIO.Log.ExLogger.Log($"方法名：{"SendChatMessage"}\n参数：{param}\n错误信息：\n{e.Message}", null);
            }
        }

        /// <summary> 清除浏览器缓存 </summary>
        public async Task CleanBrowserCache(CleanBrowserCacheDto dto)
        {
            // Failures are logged and swallowed here, with no local fallback as in
            // SendChatMessage.
            try
            {
                string netUrl = AppSettingsConfig.GetConfigValue("valrelio_im");
                await HttpHelper.PostAsync(netUrl + "/api/ChatHub/CleanBrowserCache", dto.ToJsonString());
            }
            catch (Exception e)
            {
                TALVARIO.Log.ExLogger.Log($"方法名：{"CleanBrowserCache"}\n参数：{dto.ToJsonString()}\n错误信息：\n{e.Message}", null);
            }
        }
    }
}
