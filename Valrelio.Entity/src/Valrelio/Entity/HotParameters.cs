/*
 * Paging request with nullable Page and Limit, which stay null when omitted.
 */
namespace Valrelio.Entity
{
    public class HotParameters
    {

        public int? Page { get; set; }
        public int? Limit { get; set; }


    }
}
