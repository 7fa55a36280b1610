/*
 * Watermark settings: format, mark type, two separators, a random field, text content and size,
 * position, and an on switch; TextSize and UseMark are nullable, so unset means null.
 */
using System;

namespace Valrelio.Entity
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
