/*
 * Wraps a list of FAQ entries, each with its category, sort number, question and answer; the list
 * starts empty.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class FAQViewModel
    {
        public List<FAQModel> FAQList { get; set; }=new();
    }
    public class FAQModel
    {
        public int ID { get; set; }
        public int CategoryID { get; set; }
        public int SortNo { get; set; }
        public string Question { get; set; }
        public string Answer { get; set; }

    }
}
