/*
 * Holds a PID and a per-batch Limit. Both are non-nullable ints, so omitted values arrive as 0.
 */
namespace Valrelio.Entity
{
    public class PullProductIndexParam
    {
        /// <summary>
        /// PID
        /// </summary>
        public int PID { get; set; }

        /// <summary>
        /// 每一批量
        /// </summary>
        public int Limit { get; set; }
    }
}
