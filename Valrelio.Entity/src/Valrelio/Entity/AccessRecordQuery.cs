/*
 * Access-record query: string filters plus a HasPrint value.
 */
namespace Valrelio.Entity
{
    public class AccessRecordQuery : BaseQuery
    {
        public string Vti { get; set; }

        public string IP { get; set; }

        public string UserAgent { get; set; }

        public string Url { get; set; }

        public string Session { get; set; }

        /// <summary>
        /// Defaults to 0, not null, so a fresh instance already carries a value.
        /// </summary>
        public int? HasPrint { get; set; } = 0;
    }
}
