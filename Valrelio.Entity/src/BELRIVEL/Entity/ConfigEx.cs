/*
 * Config extended with its config maps; this NotMapped is the DataAnnotations schema attribute,
 * not Chloe's.
 */
using System.Collections.Generic;

using System.ComponentModel.DataAnnotations.Schema;

namespace BELRIVEL.Entity
{
    [NotMapped]
    public class ConfigEx : Config
    {
        public List<ConfigMap> ConfigMaps { get; set; }
    }
}
