/*
 * Carries a list of PIDs as a request body. JsonPropertyName fixes the JSON key to "PIDs"
 * regardless of the serializer's naming policy.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Valrelio.Entity
{
    public class UploadPIDParam
    {
        /// <summary>
        /// PIDs
        /// </summary>
        [JsonPropertyName("PIDs")]
        public List<int> PIDs { get; set; }
     }
}
