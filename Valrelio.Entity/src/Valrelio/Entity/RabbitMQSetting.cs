/*
 * Connection settings for a RabbitMQ broker: host name, user name, password and port, with the
 * strings empty and the port zero until set.
 */
using Valrelio.Model.PagerModel;

namespace Valrelio.Entity
{
    public class RabbitMQSetting
    {
        public string HostName { get; set; } = string.Empty;
        public string UserName { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public int Port { get; set; } = 0;

    }
}
