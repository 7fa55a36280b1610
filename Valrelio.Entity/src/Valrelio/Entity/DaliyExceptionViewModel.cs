/*
 * Serializable row with a count, an exception name and a warning color that defaults to #FFFFFF.
 */
using System;

namespace Valrelio.Entity
{
    [Serializable]
    public class DaliyExceptionViewModel
    {
        public int Num { get; set; }
        public string ExName { get; set; } = "";
        public string WarningColor { get; set; } = "#FFFFFF";
    }


}
