namespace Valrelio.Entity
{
    /// <summary>
    /// Address defaults to empty; State is nullable, so null means it was not sent.
    /// </summary>
    public class AddSupplierDto
    {
        /// <summary>
        /// 供应商名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 国家
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// 供应商地址
        /// </summary>
        public string Address { get; set; } = string.Empty;

        /// <summary>
        /// 状态  0正常   1 合作终止
        /// </summary>
        public int? State { get; set; }
    }
}
