/*
 * Company label row with full and short names. Unlike its neighbours, it carries no Table
 * attribute.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    public class CompanyLable
    {
        [Column(IsPrimaryKey = true)]
        public int ID { get; set; }
        public string FullName { get; set; }
        public string Abbr { get; set; }
        public int State { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
