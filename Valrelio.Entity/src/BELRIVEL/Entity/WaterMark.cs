/*
 * Watermark settings: format, mark type, two separators, a random part, text content and size, and
 * position. It also has a nullable UseMark that can be unset as well as true or false.
 */
namespace BELRIVEL.Entity
{
    public class WaterMark
    {
        public string Format { get; set; }
        public string MarkType { get; set; }
        public string Separator1 { get; set; }
        public string Separator2 { get; set; }
        public string Random { get; set; }
        public string TextContent { get; set; }
        public int? TextSize { get; set; }
        public string MarkPosition { get; set; }
        public bool? UseMark { get; set; }
    }
}
