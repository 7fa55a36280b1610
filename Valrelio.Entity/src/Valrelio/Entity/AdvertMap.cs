/*
 * AdvertMap holds one language-specific entry of an advert, linked to Advert by AdvertID, with a
 * link, texts and picture URLs for different screens and resolutions. It has no Table attribute,
 * so Chloe maps it by its class name.
 */
namespace Valrelio.Entity
{
    public class AdvertMap
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public Guid? MapID { get; set; } = Guid.Empty;
        public Guid? AdvertID { get; set; }
        public int? SerialNo { get; set; }
        public string Language { get; set; } = string.Empty;
        public string PicUrl { get; set; } = string.Empty;
        public string LinkUrl { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public string SubTitle { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        /// <summary>
        /// Both flags are nullable, so null is distinct from false.
        /// </summary>
        public bool? NoFollow { get; set; }
        public bool? IsEnabled { get; set; }

        public string PhonePicUrl { get; set; } = string.Empty;
        public string TabletPicUrl { get; set; } = string.Empty;
        public string PicUrl2K { get; set; } = string.Empty;
        public string PicUrl4K { get; set; } = string.Empty;
        public string PicUrl8K { get; set; } = string.Empty;
        /// <summary>
        /// Non-nullable, so an unset value is 0.
        /// </summary>
        public int ThemeMode { get; set; }
    }
}
