/*
 * Names a product by nullable PID, part number and manufacturer. Any of the three may be absent
 * and stays null.
 */
namespace Valrelio.Entity
{
    public class RedirectProductModel
    {

		/// <summary>
        /// PID
        /// </summary>
        public int? PID { get; set; }
        /// <summary>
        /// PartNumber
        /// </summary>
        public string PartNo { get; set; }
        /// <summary>
        /// PartMFG
        /// </summary>
        public string MFG { get; set; }
  
    }
}
