/*
 * Maps rows of the BankAccount table to an object holding a nullable Guid ID and string columns
 * for account name, bank, account number and channel.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 银行账户表
    /// </summary>
    [Table(Name = "BankAccount")]
    public class BankAccount
    {
        public Guid? ID { get; set; }
        public string AccountName { get; set; }
        public string BankName { get; set; }
        public string AccountNum { get; set; }
        public string Channel { get; set; }
    }
}
