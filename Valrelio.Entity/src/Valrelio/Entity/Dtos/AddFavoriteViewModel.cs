/*
 * Validated input for adding a product to a user's favourites, mirroring UserFavorites without the
 * user or row IDs.
 */
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity.Dtos
{
    /// <summary>
    /// 用户收藏输入模型
    /// </summary>
    public class AddFavoriteViewModel
    {
        [Required(ErrorMessage = "Unknown Product!")]
        [Range(1, int.MaxValue, ErrorMessage = "Unknown Product!")]
        public int ProductId { get; set; }

        [Required]
        public string Manufacturer { get; set; }

        [Required]
        public string PartNo { get; set; }

        /// <summary>
        /// ImageUrl is the only optional field and defaults to empty, not null.
        /// </summary>
        public string ImageUrl { get; set; } = string.Empty;

        [Required]
        public string ProductUrl { get; set; }
    }
}
