using System;
using Chloe.Annotations;

namespace BELRIVEL.Entity
{
    public class Sys_Log
    {
        /// <summary>
        /// 编号
        /// </summary>
        [Sequence("Sys_Log_AUTOID")]
        public int Id { get; set; }

        /// <summary>
        /// 操作人编号
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 操作者姓名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 操作类型
        /// </summary>
        public LogType Type { get; set; }

        /// <summary>
        /// 操作者IP
        /// </summary>
        public string IP { get; set; }

        /// <summary>
        /// 操作者IP地址
        /// </summary>
        public string IPAddress { get; set; }

        /// <summary>
        /// 操作模块编号
        /// </summary>
        public string ModuleId { get; set; }

        /// <summary>
        /// 操作模块名称
        /// </summary>
        public string ModuleName { get; set; }

        /// <summary>
        /// 操作结果
        /// </summary>
        public bool? Result { get; set; }

        /// <summary>
        /// 操作描述
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime CreationTime { get; set; }
    }

    public enum LogType
    {
        /// <summary>
        /// 登录
        /// </summary>
        Login = 0,

        /// <summary>
        /// 退出
        /// </summary>
        Logout = 1,

        /// <summary>
        /// 访问
        /// </summary>
        Visit = 2,

        /// <summary>
        /// 操作
        /// </summary>
        Operate = 3,

        /// <summary>
        /// 异常
        /// </summary>
        Exception = 4,

        /// <summary>
        /// 临时
        /// </summary>
        Temporary = 5,

        /// <summary>
        /// 其他
        /// </summary>
        Other = 99,
    }
}
