/*
 * Types of the Valrelio.Entity.Model namespace: the data-sync log kept by the message center
 * (one row per sync request, with its JSON payload in Params) and StockRecord, which MapperImp
 * names in an alias.
 */
using Chloe.Annotations;

namespace Valrelio.Entity.Model
{
    /// <summary>
    /// 数据同步日志
    /// </summary>
    [Table("DataSyncLog")]
    public class DataSyncLog
    {
        [Column(IsPrimaryKey = true)]
        [AutoIncrement]
        public int ID { get; set; }
        /// <summary>
        /// 同步类型（DataSyncEnum）
        /// </summary>
        public int DataType { get; set; }
        public int? State { get; set; }
        public int CountNum { get; set; }
        /// <summary>
        /// 行为方法名
        /// </summary>
        public string MethodName { get; set; }
        /// <summary>
        /// 请求数据（JSON）
        /// </summary>
        public string Params { get; set; }
        /// <summary>
        /// 返回结果
        /// </summary>
        public string ResultMsg { get; set; }
        public DateTime? UpdateTime { get; set; }
        public DateTime? CreateTime { get; set; }
    }

    public class StockRecord
    {
    }
}
