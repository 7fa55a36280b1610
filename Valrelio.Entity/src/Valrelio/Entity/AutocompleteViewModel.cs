/*
 * Holds the list of PartNo strings offered as autocomplete suggestions.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class AutocompleteViewModel
    {
        public List<string> PartNoList { get; set; } 
    }
}
