using System.Text.Json.Serialization;

namespace BELRIVEL.Entity;

public class Info_Hotkeywords
{
    public string Keyword { get; set; }
}
