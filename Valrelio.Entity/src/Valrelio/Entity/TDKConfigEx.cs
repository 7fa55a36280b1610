/*
 * TDKConfig plus its TDKMap list; the class-level NotMapped comes from DataAnnotations.Schema.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Valrelio.Entity
{
    [NotMapped]
    public class TDKConfigEx : TDKConfig
    {
        public List<TDKMap> TDKMaps { get; set; }
    }
}
