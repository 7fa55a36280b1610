/*
 * Holds one keyword; the type is spelled Info_Hotkeywords, with a lowercase k.
 */
using System.Text.Json.Serialization;

namespace Valrelio.Entity;

public class Info_Hotkeywords
{
    public string Keyword { get; set; }
}
