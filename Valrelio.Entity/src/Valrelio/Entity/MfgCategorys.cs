/*
 * Groups Info_MfgCategorys rows under one parent name with a non-nullable total.
 */
using System.Text.Json.Serialization;
namespace Valrelio.Entity;

public class MfgCategorys
{
    public string ParentName { get; set; }
    public long Number {get;set;}
    public List<Info_MfgCategorys> Info_MfgCategorys {get;set;}
}
