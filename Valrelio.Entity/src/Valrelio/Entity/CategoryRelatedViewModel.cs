/*
 * Lists the categories related to one category; the list starts empty, and each entry has its own
 * ID, category ID, name and custom name, with strings defaulting to empty.
 */
using Valrelio.Model.PagerModel;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class CategoryRelatedViewModel
    {
        public int CategoryID { get; set; }
        public string CategoryName { get; set; } = "";
        public List<CategoryRelatedModel> RelateCategoryList { get; set; }= new();
      
    }
    public class CategoryRelatedModel
    {
        public int ID { get; set; }
        public int CategoryID { get; set; }
        public string CategoryName { get; set; } = "";
        public string CustomName { get; set; } = "";
    }
}
