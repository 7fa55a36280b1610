/*
 * Paged query filtering release logs by title and author.
 */
namespace Valrelio.Entity
{
    public class ReleaseLogQuery : BaseQuery
    {
        public string Title { get; set; }
        public string Author { get; set; }
    }
}
