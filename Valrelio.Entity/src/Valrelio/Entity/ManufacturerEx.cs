/*
 * Manufacturer view: ManufacturerDto fields plus category list, description, page URL and a
 * redirect setting.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ManufacturerEx : ManufacturerDto
    {
        public List<PCategoryOutputDto> CategoryList { get; set; }

        public string Description { get; set; }

        public string MfgUrl { get; set; }

        /// <summary>
        /// Created eagerly, so Redirect is non-null on a new instance and its Type starts at 302.
        /// </summary>
        public Redirect Redirect { get; set; } = new Redirect();
    }
}
