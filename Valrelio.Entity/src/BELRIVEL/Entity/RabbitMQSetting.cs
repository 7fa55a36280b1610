/*
 * Connection settings: the strings start empty and Port starts at 0 until they are configured.
 */
namespace BELRIVEL.Entity;

public class RabbitMQSetting
{
    public string HostName { get; set; } = string.Empty;

    public int Port { get; set; }

    public string UserName { get; set; } = string.Empty;

    public string Password { get; set; } = string.Empty;
}
