/*
 * Serializable summary of one category: its ID, name, custom name defaulting to empty, and goods
 * count.
 */
using Valrelio.Model.PagerModel;
using System;

namespace Valrelio.Entity
{
    [Serializable]
    public class CategoryModel
    {
        public int CategoryID { get; set; }
        public string CategoryName { get; set; } = "";
        public string CustomName { get; set; } = "";

        public int GoodsCount { get; set; }
    }
}
