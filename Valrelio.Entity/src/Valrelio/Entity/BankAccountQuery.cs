/*
 * Bank-account paging query with four string filters: account name, bank name, account number and
 * channel.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 银行账户信息表分页查询参数
    /// </summary>
    public class BankAccountQuery : BaseQuery
    {
        public string AccountName { get; set; }

        public string BankName { get; set; }

        public string AccountNum { get; set; }

        public string Channel { get; set; }
    }
}
