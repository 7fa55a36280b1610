/*
 * Holds one configuration code; MainCategory's value is "CategoryDetail".
 */
namespace Valrelio.Entity.Const;

public class TDKConfigCode
{
   public const string MainCategory = "CategoryDetail";
}
