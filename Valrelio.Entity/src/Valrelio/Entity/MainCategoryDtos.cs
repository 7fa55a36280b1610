/*
 * Two records each wrap one settable string, so instances holding equal strings compare equal.
 */
namespace Valrelio.Entity
{
    public record MainCategoryOverViewDto
    {
        public string OverView { get; set; }
    }
    public record MainCategoryVideoDto
    {
        public string VideoUrl { get; set; }
    }
}
