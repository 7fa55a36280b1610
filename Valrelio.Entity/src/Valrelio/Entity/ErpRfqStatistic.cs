/*
 * Carries one statistic as a raw JSON string in JSONobj.
 */
namespace Valrelio.Entity
{
    public class ErpRfqStatistic
    {
        public string JSONobj { get; set; }
    }
}
