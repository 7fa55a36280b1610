using Chloe.Annotations;
using System;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 客户端js错误日志监控表
    /// </summary>
    public class ClientSideErrorLog
    {
        [Column(IsPrimaryKey = true)]
        public int Id { get; set; }

        /// <summary>
        /// 发生时间
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;

        /// <summary>
        /// 级别
        /// ERROR
        /// WARN
        /// DEBUG
        /// INFO
        /// </summary>
        public string Level { get; set; } = string.Empty;

        /// <summary>
        /// 记录者
        /// </summary>
        public string Logger { get; set; } = string.Empty;

        /// <summary>
        /// 日志消息，或错误消息
        /// </summary>
        public string Message { get; set; } = string.Empty;

        /// <summary>
        /// 异常信息
        /// </summary>
        public string Exception { get; set; } = string.Empty;

        /// <summary>
        /// 请求地址
        /// </summary>
        public string RequestUrl { get; set; } = string.Empty;

        /// <summary>
        /// 参数
        /// </summary>
        public string Argument { get; set; } = string.Empty;
    }

    /// <summary>
    /// 3D模型点击记录
    /// </summary>
    public class E3DClickRecord
    {
        [Column(IsPrimaryKey = true)]
        public int Id { get; set; }

        /// <summary>
        /// 是否有3D模型
        /// </summary>
        public bool Has3DModel { get; set; }

        /// <summary>
        /// 访问者IP
        /// </summary>
        public string IP { get; set; } = string.Empty;

        /// <summary>
        /// 页面地址
        /// </summary>
        public string URL { get; set; } = string.Empty;

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;
    }
}
