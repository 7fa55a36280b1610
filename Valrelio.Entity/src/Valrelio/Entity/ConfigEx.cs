/*
 * Config plus its ConfigMap list; the class-level NotMapped comes from DataAnnotations.Schema, not
 * from Chloe.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Valrelio.Entity
{
    [NotMapped]
    public class ConfigEx : Config
    {
        public List<ConfigMap> ConfigMaps { get; set; }
    }
}
