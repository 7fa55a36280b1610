namespace Valrelio.Entity
{
    /// <summary>
    /// Type is nullable, so a filter can leave availability unset.
    /// </summary>
    public class TManufacturerInputDto
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string MFG { get; set; }

        /// <summary>
        /// 是否可用 1.是 2.否
        /// </summary>
        public int? Type { get; set; }
    }
}
