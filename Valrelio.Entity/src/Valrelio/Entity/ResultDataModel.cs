namespace Valrelio.Entity
{
    /// <summary>
    /// State defaults to false and Code to 250, so an untouched instance reports failure with code
    /// 250.
    /// </summary>
    public class ResultDataModel
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool State { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        public int Code { get; set; } = 250;

        /// <summary>
        /// 返回消息
        /// </summary>
        public string Message { get; set; } = string.Empty;
    }

    /// <summary>
    /// Generic form of ResultDataModel with a Data payload; it has the same false/250 defaults and
    /// Data starts at default(T).
    /// </summary>
    public class ResultDataModel<T>
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool State { get; set; }

        /// <summary>
        /// 实体数据
        /// </summary>
        public T Data { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        public int Code { get; set; } = 250;

        /// <summary>
        /// 返回消息
        /// </summary>
        public string Message { get; set; } = string.Empty;
    }

    /// <summary>
    /// 简单返回
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SimpleData<T>
    {
        /// <summary>
        /// Plain backing field; the property adds no logic to it.
        /// </summary>
        private T? _result;

        public T? result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

}
