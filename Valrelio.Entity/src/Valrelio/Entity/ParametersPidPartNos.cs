/*
 * Pairs a nullable PID with a PartNo; ProductParameters sends a list of these.
 */
using System.Text.Json.Serialization;
namespace Valrelio.Entity;
public class ParametersPidPartNos
{
    public int? PID { get; set; }
    public string PartNo { get; set; }
}
