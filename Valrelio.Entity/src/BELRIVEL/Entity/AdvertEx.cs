/*
 * Advert extended with its list of maps and a flag telling whether any map exists.
 */
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class AdvertEx : Advert
    {
        public List<AdvertMap> AdvertMaps { get; set; }
        /// <summary>
        /// 储存该广告类型下的广告是否含有广告配置.
        /// </summary>
        public bool HasMap { get; set; }
    }
}
