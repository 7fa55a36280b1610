/*
 * Models a paged message list: totals for messages, pages and unread items, plus the messages
 * themselves. Each message has an ID, a type, a state, a title and content, and is tied to an
 * order number with its ordered items, each given as PartNo and MFG. Every collection and string
 * starts empty, so a fresh instance can be iterated without null checks.
 */
using Valrelio.Model.PagerModel;
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    [Serializable]
    public class ChutMessageModel
    {
        public int TotalNum { get; set; }
        public int TotalPageNum { get; set; }
        public int UnReadNum { get; set; }

        public List<ChutMsgDataModel> ChutMessages { get; set; }  = new List<ChutMsgDataModel>();
    }
    [Serializable]
    public class ChutMsgDataModel
    {
        public int ID { get; set; }
        public string OrderNo { get; set; } = string.Empty;
        public List<OrderItemModel> OrderItems { get; set; }=new List<OrderItemModel>();
        public int MsgType { get; set; }
        public string Title { get; set; } = string.Empty;
        public string Content { get; set; } = string.Empty;   
        public int State { get; set; }
        /// <summary>
        /// Defaults to local time at construction, not UTC.
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;
    }

    public class OrderItemModel
    {
        public string PartNo { get; set; }=string.Empty;
        public string MFG { get;set; }=string.Empty;

    }
}
