/*
 * Identifies one product for a comparison request by a nullable PID, MFGPartNo and MFG, written
 * under exactly those JSON keys.
 */
using System.Text.Json.Serialization;

namespace BELRIVEL.Entity
{
    public  class AlternativeComparisonProductParam
    {
        [JsonPropertyName("PID")]
        public int? PID { get; set; }


        /// <summary>
        /// MFGPartNo
        /// </summary>
        [JsonPropertyName("MFGPartNo")]
        public string MFGPartNo { get; set; }


        /// <summary>
        /// MFG
        /// </summary>
        [JsonPropertyName("MFG")]
        public string MFG { get; set; }
    }
}
