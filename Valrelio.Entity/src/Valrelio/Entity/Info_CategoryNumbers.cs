/*
 * A category ID and name with a nullable long Number.
 */
using System.Text.Json.Serialization;
namespace Valrelio.Entity;

public class Info_CategoryNumbers
{
    public int? CategoryID { get; set; }
    public string Category { get; set; }
    public long? Number { get; set; }
}
