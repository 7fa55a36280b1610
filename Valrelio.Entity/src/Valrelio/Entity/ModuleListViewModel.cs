/*
 * Page data for modules: a module list, one module's detail with its products, and a paged product
 * list whose constructor creates the pager and list.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ModuleListViewModel
    {
        /// <summary>
        /// A field, not a property, created empty at construction.
        /// </summary>
        public List<ModuleOutputDto> ModuleList = new();
        
    }


    public class ModuleDetailViewModel
    {
        public ModuleOutputDto Module { get; set; }

        public ModuleProductViewModel ProductPageList { get; set; }

        

    }
    public class ModuleProductViewModel
    {
        public ModuleProductViewModel()
        {
            this.Pager = new Pager();
            ProductList = new List<ProductEx>();
        }

        public Pager Pager { get; set; }

        public List<ProductEx> ProductList { get; set; }
    }
}
