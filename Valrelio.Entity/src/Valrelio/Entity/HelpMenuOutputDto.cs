/*
 * One help menu item: an article's ID, title, link and sub-type.
 */
using System;

namespace Valrelio.Entity
{
    public class HelpMenuOutputDto
    {
        public Guid? ArticleID { get; set; }

        public string ArticleTitle { get; set; }

        public string LinkUrl { get; set; }

        public string SubType { get; set; }
    }
}
