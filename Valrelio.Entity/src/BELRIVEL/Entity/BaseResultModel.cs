using System;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 返回结果类
    /// </summary>
    public class BaseResultModel<T>
    {
        /// <summary>
        /// 状态码
        /// </summary>
        public int Code { get; set; }
        /// <summary>
        /// 信息
        /// </summary>
        public string Message { get; set; } =string.Empty;

        /// <summary>
        /// 数据
        /// </summary>
        public T Data;
    }

    /// <summary>
    /// 序列化：分页接口返回参数类型
    /// </summary>
    [Serializable]
    public class DataResultModel<T>
    {
        //页码
        public int PageIndex { get; set; }
        //页大小
        public int PageSize { get; set; }
        //总页数
        public int PageCount { get; set; }
        //总条数
        public int TotalCount { get; set; }
        //数据
        public T Records { get; set; }
    }
}
