/*
 * Manufacturer name with a nullable count, listed in Info_CategoryDetail.Mfgs.
 */
using System.Text.Json.Serialization;
namespace BELRIVEL.Entity;

public class Info_AggregateMfg
{
    public string MFG { get; set; }
    public int? Number { get; set; }
}
