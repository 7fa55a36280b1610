/*
 * Builds results that carry a status and a message. The static CreateResult overloads default the
 * status to OK and produce a Result<T> when data is supplied.
 */
namespace BELRIVEL.Entity
{
    public class Result
    {
        /// <summary>
        /// OK by default, so the parameterless constructor yields a success result.
        /// </summary>
        private ResultStatus _status = ResultStatus.OK;

        public Result()
        {
        }

        public Result(ResultStatus status)
        {
            this._status = status;
        }

        public Result(ResultStatus status, string msg)
        {
            this.Status = status;
            this.Msg = msg;
        }

        public ResultStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string Msg { get; set; }

        public static Result CreateResult(string msg = null)
        {
            return CreateResult(ResultStatus.OK, msg);
        }

        public static Result CreateResult(ResultStatus status, string msg = null)
        {
            return new Result(status) { Msg = msg };
        }

        /// <summary>
        /// With a single string argument, overload resolution prefers the non-generic
        /// CreateResult(string), so CreateResult("x") makes a message result, not a
        /// Result&lt;string&gt;.
        /// </summary>
        public static Result<T> CreateResult<T>(T data)
        {
            return CreateResult(ResultStatus.OK, data);
        }

        public static Result<T> CreateResult<T>(ResultStatus status)
        {
            // Data becomes default(T), which is null for reference types and zero for numbers.
            return CreateResult(status, default(T));
        }

        public static Result<T> CreateResult<T>(ResultStatus status, T data)
        {
            return new Result<T>(status) { Data = data };
        }
    }
}
