/*
 * Holds filter values for querying article authors by name and email.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 新闻用户
    /// </summary>
    public class ArticleAuthorQuery : BaseQuery
    {
        public string Name { get; set; }
        public string Email { get; set; }
    }
}
