/*
 * MFG rows with ID, name, nullable count and icon, listed by MFGRespModel; MFGID is non-nullable.
 */
using System.Text.Json.Serialization;
namespace Valrelio.Entity;

public class MFGResp
{
    public int MFGID { get; set; }
    public string MFG { get; set; }
    public long? MFGNumber { get; set; }
    public string MfgIconPath { get; set; }

    
}

public class MFGRespModel
{
   public List<MFGResp> MFGs { get; set; }
}
