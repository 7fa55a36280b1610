/*
 * ParentID is non-nullable and reads 0 when omitted; MFGID is optional.
 */
using System.Text.Json.Serialization;
namespace Valrelio.Entity;
public class Info_CategoryParameter
{
    public int ParentID { get; set; }
    public int? MFGID { get; set; }
}
