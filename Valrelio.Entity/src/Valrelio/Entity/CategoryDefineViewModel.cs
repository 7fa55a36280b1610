/*
 * Carries one Define text, empty rather than null by default.
 */
using Valrelio.Model.PagerModel;

namespace Valrelio.Entity
{
    public class CategoryDefineViewModel
    {
        public string Define { get; set; } = "";

      

        
    }
}
