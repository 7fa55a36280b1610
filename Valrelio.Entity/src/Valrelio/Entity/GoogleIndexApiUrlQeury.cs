namespace Valrelio.Entity
{
    /// <summary>
    /// seo--google index url
    /// </summary>
    public class GoogleIndexApiUrlQeury : BaseQuery
    {
        public string Url { get; set; }

        /// <summary>
        /// Null matches URLs whether committed or not.
        /// </summary>
        public bool? IsCommited { get; set; }
    }
}
