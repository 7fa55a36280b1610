/*
 * Holds one data sync log entry, with the data type, state, count, method name, related order and
 * result message, plus create and update times.
 */
using System;

namespace Valrelio.Entity.Dtos
{
    public class DataSyncLogDto
    {
        public int ID { get; set; }
        public int DataType { get; set; }
        public int State { get; set; }
        /// <summary>
        /// Plain count for the entry. It defaults to zero.
        /// </summary>
        public int  CountNum { get; set; }
        //行为方法名
        public string MethodName { get; set; } = string.Empty;
        public Guid OrderId { get; set; }
        /// <summary>
        /// OrderNo has no initializer, so it starts null, while MethodName, ResultMsg and
        /// DataTypeName start as empty strings.
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// 返回结果
        /// </summary>
        public string ResultMsg { get; set; } = string.Empty;
        /// <summary>
        /// 类型名称
        /// </summary>
        public string DataTypeName { get; set; } = string.Empty;
        /// <summary>
        /// No default is set, so an unset UpdateTime stays at DateTime.MinValue. CreateTime, by
        /// contrast, takes the local time when the object is built.
        /// </summary>
        public DateTime UpdateTime { get; set; }
        /// <summary>
        /// 插入时间
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;
    }
}
