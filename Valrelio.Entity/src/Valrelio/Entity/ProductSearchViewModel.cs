/*
 * Carries data for a product search page plus filter results. The constructor creates the pager
 * and product list, and TDKMap is created at declaration. Filter attributes, the manufacturer
 * filter, attribute names, the category and category list, and the redirect and search URLs stay
 * null until assigned. FilterResult carries filter attributes, attributes, manufacturers and a
 * record count, while FilterAttributeResult carries only an attribute list.
 */
using Valrelio.Model.PagerModel;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ProductSearchViewModel
    {
        public ProductSearchViewModel()
        {
            this.Pager = new Pager();
            ProductList = new List<ProductEx>();
        }

        public Pager Pager { get; set; }
        public List<ProductEx> ProductList { get; set; }

        public List<FilterAttributeOutputDto> FilterAttributeList { get; set; }

        public FilterMfgOutputDto FilterMfg { get; set; }

        public TDKMapOutputDto TDKMap { get; set; } = new TDKMapOutputDto();


        public List<string> AttributeNames { get; set; }

        public CategoryOutputDto Category { get; set; }

        public List<CategoryOutputDto> CategoryList { get; set; }

        public string RedirectUrl { get; set; }

        public string SearchUrl { get; set; }

    }

    public class FilterResult
    {
        public List<FilterAttributeOutputDto> FilterAttributeList { get; set; }

        public List<AttributeOutputDto> AttributeList { get; set; }

        public List<ManufacturerOutputDto> ManufacturerList { get; set; }

        public int RecordCount { get; set; }

    }

    public class FilterAttributeResult {

        public List<AttributeOutputDto> AttributeList { get; set; }

    }
    

}
