/*
 * Maps the Mailbox table with the settings for one mail account: address, password, server, port,
 * an SSL flag and an int type.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "Mailbox")]
    public class Mailbox
    {
        public Guid? ID { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string Server { get; set; }
        public int Port { get; set; }
        public bool IsSSL { get; set; }
        public int Type { get; set; }
    }
}
