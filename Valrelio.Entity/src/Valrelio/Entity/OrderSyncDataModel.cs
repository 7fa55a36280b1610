/*
 * Bundles a signed order sync message: a signature string, the order, a message log and customer
 * data. Each part starts as an empty instance, so none of them is null.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 订单同步
    /// </summary>
    public class OrderSyncDataModel
    {
        /// <summary>
        /// 签名
        /// </summary>
        public string Sign { get; set; } = string.Empty;

        /// <summary>
        /// Created eagerly so a caller can set nested fields without a null check.
        /// </summary>
        public SalesOrderEx OrderModel { get; set; } = new SalesOrderEx();

        public MsgLogDto MsgLog { get; set; } = new MsgLogDto();

        public CustomerDataModel CustomerData { get; set; } = new CustomerDataModel();

    }

    public class CustomerDataModel
    {
        /// <summary>
        /// 客户信息
        /// </summary>
        public Company CompanyModel { get; set; } = new Company();

        /// <summary>
        /// 联系人
        /// </summary>
        public Contact ContactModel { get; set; } = new Contact();

        /// <summary>
        /// Both flags default to false until set.
        /// </summary>
        public bool IsNewCompany { get; set; }

        public bool IsNewContact { get; set; }
    }
}
