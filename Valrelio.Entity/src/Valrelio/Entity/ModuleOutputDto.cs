/*
 * A display module with a title, description, picture, link and the ProductEx items it lists.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ModuleOutputDto
    {
        public int ModuleID { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string PicUrl { get; set; }
        public string LinkUrl { get; set; }
        public List<ProductEx> ProductList { get; set; }
    }
}
