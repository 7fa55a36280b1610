/*
 * Names a category and its parent, each with a name and a StandCategory string.
 */
namespace Valrelio.Entity
{
    public class FatherSonCategory
    {
        public string ParentCategoryName { get; set; }

        public string CategoryName { get; set; }
        public string StandCategory { get; set; }
        public string ParentStandCategory { get; set; }
    }
}
