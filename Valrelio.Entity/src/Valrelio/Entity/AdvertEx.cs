/*
 * An Advert together with its AdvertMap list and a HasMap flag.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class AdvertEx : Advert
    {
        public List<AdvertMap> AdvertMaps { get; set; }

        public bool HasMap { get; set; }
    }
}
