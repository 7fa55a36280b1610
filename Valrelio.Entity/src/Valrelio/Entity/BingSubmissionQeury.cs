/*
 * Query over submitted URLs, with a nullable integer State filter.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 必应
    /// </summary>
    public class BingSubmissionQeury : BaseQuery
    {
        public string Url { get; set; }

        public int? State { get; set; }
    }
}
