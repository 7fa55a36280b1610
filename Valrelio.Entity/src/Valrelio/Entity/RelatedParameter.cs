/*
 * Names a PID, a Limit, a manufacturer and a CategoryID. Each field is nullable or a reference, so
 * callers may leave any subset null.
 */
namespace Valrelio.Entity
{
    public class RelatedParameter
    {
        /// <summary>
        /// PID
        /// </summary>
        public int? PID { get; set; }
        /// <summary>
        /// limit
        /// </summary>
        public int? Limit { get; set; }
        /// <summary>
        /// MFG
        /// </summary>
        public string MFG { get; set; }
        /// <summary>
        /// CategoryID
        /// </summary>
        public int? CategoryID { get; set; }
    }
}
