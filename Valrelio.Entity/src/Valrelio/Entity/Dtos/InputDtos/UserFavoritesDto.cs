/*
 * Favourite row as read from or written to JSON.
 */
using Newtonsoft.Json;
using System;

namespace Valrelio.Entity.Dtos.InputDtos
{
    public class UserFavoritesDto
    {
        public int Id { get; set; }

        public Guid UserId { get; set; }

        public int ProductId { get; set; }

        /// <summary>
        /// Newtonsoft.Json reads and writes this property under the name MFG, and ImageUrl under
        /// PicUrl.
        /// </summary>
        [JsonProperty("MFG")]
        public string Manufacturer { get; set; }

        public string PartNo { get; set; }

        [JsonProperty("PicUrl")]
        public string ImageUrl { get; set; }

        public string ProductUrl { get; set; }
    }
}
