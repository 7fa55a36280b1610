/*
 * Adds an article count and a nullable like total to an article author.
 */
namespace Valrelio.Entity
{
    public class ArticleAuthorDetailViewModel : ArticleAuthor
    {
        public int ArticelCount { get; set; }
        public int? ArticelLikeCount { get; set; }
    }
}
