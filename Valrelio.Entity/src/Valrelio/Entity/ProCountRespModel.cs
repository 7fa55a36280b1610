/*
 * Holds one nullable long total, so a missing count stays null.
 */
namespace Valrelio.Entity
{
    public class ProCountRespModel
    {
        public long? TotalCount {get;set;}
    }

}
