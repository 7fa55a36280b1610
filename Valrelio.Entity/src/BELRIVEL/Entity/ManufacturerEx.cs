/*
 * Manufacturer extended with its categories, description and URL. Redirect starts as a new object,
 * so it is never null unless replaced.
 */
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 制造商
    /// </summary>
    public class ManufacturerEx: ManufacturerDto
    {
        public List<PCategoryOutputDto> CategoryList { get; set; }
        public string Description { get; set; }
        public string MfgUrl { get; set; }

        public Redirect Redirect { get; set; } = new Redirect();
    }
}
