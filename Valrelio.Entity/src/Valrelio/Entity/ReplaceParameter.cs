/*
 * Names a part by PID, manufacturer and part number, with a Limit. Every field may be null, so
 * callers may fill any subset.
 */
namespace Valrelio.Entity
{
    public class ReplaceParameter
    {
        /// <summary>
        /// PID
        /// </summary>
        public int? PID { get; set; }
        /// <summary>
        /// Limit
        /// </summary>
        public int? Limit { get; set; }
        /// <summary>
        /// MFG
        /// </summary>
        public string MFG { get; set; }
        /// <summary>
        /// MFGPartNo
        /// </summary>
        public string MFGPartNo { get; set; }
    }
}
