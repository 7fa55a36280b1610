/*
 * Category ID and name with a nullable 64-bit Number count.
 */
using System.Text.Json.Serialization;

namespace BELRIVEL.Entity;

public class Info_CategoryNumbers
{
    public int? CategoryID { get; set; }
    public string Category { get; set; }
    public long? Number { get; set; }
}
