namespace Valrelio.Entity
{
    /// <summary>
    /// GoogleIndexApiUrl入参
    /// </summary>
    public class GoogleIndexApiUrlInputDto
    {
        /// <summary>
        /// url
        /// </summary>
        public string Url { get; set; }
    }
}
