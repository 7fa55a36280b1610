/*
 * Paged query filtering TDK configurations by code and name.
 */
namespace Valrelio.Entity
{
    public class TDKConfigQuery : BaseQuery
    {
        public string TDKCode { get; set; }
        public string TDKName { get; set; }
    }
}
