/*
 * Holds one pulled product index entry: a non-nullable PID with part number and manufacturer
 * strings, listed inside PullProductIndexRespModel.
 */
namespace Valrelio.Entity
{
    public class PullProductIndexModel
    {
        /// <summary>
        /// PID
        /// </summary>
        public int PID { get; set; }
        /// <summary>
        /// PartNumber
        /// </summary>
        public string MFGPartNo { get; set; }
        /// <summary>
        /// PartMFG
        /// </summary>
        public string MFG { get; set; }
    }
}
