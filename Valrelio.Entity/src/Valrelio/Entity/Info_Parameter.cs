/*
 * Paged request keyed by a StandCategory string; Page and Limit are optional.
 */
using System.Text.Json.Serialization;
namespace Valrelio.Entity;
public class Info_Parameter
{

    public int? Page { get; set; }
    public int? Limit { get; set; }

    public string StandCategory { get; set; }

}
