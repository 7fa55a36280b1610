/*
 * Plain pair of an integer ID and a Name, without mapping attributes.
 */
namespace Valrelio.Entity;
public class SysU
{
    public int ID { get; set; }
    public string Name { get; set; }
}
