/*
 * Page metadata for a category: title, H1 heading, keywords, meta description, body description
 * and URL, together with the parent, category and custom names and a params string.
 */
namespace Valrelio.Entity
{
    public class TDKMapOutputDto
    {
        public string ParentName { get; set; }
        public string CategoryName { get; set; }
        public string CustomName { get; set; }
        public string Params { get; set; }
        public string Title { get; set; }
        public string H1 { get; set; }
        public string Keywords { get; set; }
        public string MetaDesc { get; set; }
        public string Description { get; set; }
        public string URL { get; set; }
    }
}
