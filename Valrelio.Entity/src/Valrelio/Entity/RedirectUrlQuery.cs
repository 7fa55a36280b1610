/*
 * Paged query filtering redirects by custom name, target custom name and an optional numeric type.
 */
using System;

namespace Valrelio.Entity
{
    public class RedirectUrlQuery : BaseQuery
    {
        public string CustomName { get; set; }
        public string RedirectCustomName { get; set; }
        public int? Type { get; set; }
    }
}
