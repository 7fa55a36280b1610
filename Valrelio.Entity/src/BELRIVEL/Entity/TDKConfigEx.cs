/*
 * TDK config extended with its maps; NotMapped comes from the DataAnnotations schema namespace.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace BELRIVEL.Entity
{
    [NotMapped]
    public class TDKConfigEx : TDKConfig
    {
        public List<TDKMap> TDKMaps { get; set; }
    }
}
