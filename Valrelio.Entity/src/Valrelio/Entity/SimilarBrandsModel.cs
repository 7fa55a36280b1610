/*
 * Gives a minimal part reference of nullable PID, manufacturer and part number, with no price,
 * package or attribute data.
 */
namespace Valrelio.Entity
{
    public class SimilarBrandsModel
    {
        /// <summary>
        /// PID
        /// </summary>
        public int? PID { get; set; }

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
