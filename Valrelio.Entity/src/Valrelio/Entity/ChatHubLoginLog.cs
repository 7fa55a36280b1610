/*
 * Two chat log tables with auto-increment ids and CreateTime set to local time at construction.
 * ChatHubLoginLog records a user's connection with token, IP, connection id and state.
 * ChatHubMsgLog records a message between SendFrom and SendTo, with type, state, order reference,
 * title and content.
 */
using Chloe.Annotations;

namespace Valrelio.Entity
{
    [Table("ChatHubLoginLog")]
    public class ChatHubLoginLog
    {
        [Column(IsPrimaryKey = true)]
        [AutoIncrement]
        public int ID { get; set; }
        public string UserID { get; set; } = string.Empty;
        public string UserName { get; set; } = string.Empty;
        public string Token { get; set; } = string.Empty;
        /// <summary>
        /// Non-nullable, so an unset state is 0.
        /// </summary>
        public int State { get; set; }
        public string IP { get; set; } = string.Empty;
        public string ConnectionID { get; set; } = string.Empty;
        public DateTime CreateTime { get; set; } = DateTime.Now;
    }

    [Table("ChatHubMsgLog")]
    public class ChatHubMsgLog
    {
        [AutoIncrement]
        [Column(IsPrimaryKey = true)]
        public int ID { get; set; }

        public string SendFrom { get; set; } = string.Empty ;

        public string SendTo { get; set; } = string.Empty;

        /// <summary>
        /// Not given a default, so it is 0 until set.
        /// </summary>
        public int SendCount { get; set; }

        public int MsgType { get; set; }

        public int State { get; set; } = 0; 

        /// <summary>
        /// Order fields default to empty for messages that carry no order.
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;

        public string OrderItems { get; set; } = string.Empty;

        public string Title { get; set; } = string.Empty;

        public string Content { get; set; } = string.Empty;

        public DateTime CreateTime { get; set; } = DateTime.Now;


    }


}
