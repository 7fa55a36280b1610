/*
 * Carries a ResultStatus and a message for an API result. The static CreateResult overloads build
 * it, and the generic overloads return Result<T>, which adds Data. Status starts as OK, so the
 * parameterless constructor yields a success.
 */
namespace Valrelio.Entity
{
    public class Result
    {
        public Result()
        {
        }

        public Result(ResultStatus status)
        {
            _status = status;
        }
        public Result(ResultStatus status, string msg)
        {
            this.Status = status;
            this.Msg = msg;
        }

        private ResultStatus _status = ResultStatus.OK;
        public ResultStatus Status
        {
            get => _status;
            set => _status = value;
        }

        public string Msg { get; set; }

        public static Result CreateResult(string msg = null)
        {
            // With no status given, this chooses OK. Msg stays null when omitted.
            var result = CreateResult(ResultStatus.OK, msg);

            return result;
        }

        public static Result CreateResult(ResultStatus status, string msg = null)
        {
            return new Result(status) {Msg = msg};
        }

        /// <summary>
        /// Every generic overload ends in the three-argument one, which sets Data through an
        /// initializer after construction.
        /// </summary>
        public static Result<T> CreateResult<T>(T data)
        {
            var result = CreateResult<T>(ResultStatus.OK, data);

            return result;
        }

        /// <summary>
        /// Data is default(T): null for reference types, 0 for numbers.
        /// </summary>
        public static Result<T> CreateResult<T>(ResultStatus status)
        {
            var result = CreateResult(status, default(T));

            return result;
        }

        public static Result<T> CreateResult<T>(ResultStatus status, T data)
        {
            return new Result<T>(status) { Data = data };
        }

    }
}
