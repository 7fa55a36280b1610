/*
 * Holds three string fields, id, UUID and UName, with no mapping attributes.
 */
namespace Valrelio.Entity;
public class Sys_test
{
    public string id { get; set; }
    public string UUID { get; set; }
    public string UName { get; set; }
}
