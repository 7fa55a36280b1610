using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// Serializable message body with a fixed markdown msgtype and a nested object holding a title
    /// and a text.
    /// </summary>
    [Serializable]
    public class DingtalkMarkdown
    {
        /// <summary>
        /// msgtype has only a getter, so it always reads markdown.
        /// </summary>
        public string msgtype { get; } = "markdown";

        public MarkdownModel markdown = new MarkdownModel();
    }
    [Serializable]
    public class MarkdownModel
    {
        public string title { get; set; } = "";

        public string text { get; set; } = "";
    }
}
