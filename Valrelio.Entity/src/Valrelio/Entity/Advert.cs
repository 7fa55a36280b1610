/*
 * Advert is a row of the Advert table describing one ad slot. Its defaults mean a new instance
 * starts disabled, with zero width and height, empty strings and CreateTime set to local time at
 * construction.
 */
using TALVARIO.DB;

namespace Valrelio.Entity
{
    [Chloe.Annotations.Table(Name = "Advert")]
    public class Advert
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public Guid? AdvertID { get; set; } = Guid.Empty;
        public int SerialNo { get; set; }
        public string AdvertName { get; set; } = string.Empty;
        public string AdvertCode { get; set; } = string.Empty;
        public string AdvertType { get; set; } = string.Empty;
        public string Desc { get; set; } = string.Empty;
        public int? Width { get; set; } = 0;
        public int? Height { get; set; } = 0;
        public bool? IsEnabled { get; set; } = false;
        public DateTime? CreateTime { get; set; } = DateTime.Now;
    }
}
