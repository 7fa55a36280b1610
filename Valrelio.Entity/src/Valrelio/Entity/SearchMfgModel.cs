/*
 * Holds one manufacturer entry in search results: a nullable id, the name, a nullable long
 * MFGNumber and an icon path.
 */
namespace Valrelio.Entity
{
    public class SearchMfgModel
    {
        /// <summary>
        /// MFGID
        /// </summary>
        public int? MFGID { get; set; }
        /// <summary>
        /// MFG
        /// </summary>
        public string MFG { get; set; }
        public long? MFGNumber { get; set; }

        public string MfgIconPath { get; set; }
    }
}
