/*
 * Input for setting the enabled flag on one product or on a list of products. Every value here is
 * nullable.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class MarkEnabledInputDto
    {
        public int? productId { get; set; }
        public bool? IsEnabled { get; set; }
    }
    public class MarkEnabledListInputDto
    {
        public List<int?> productIds { get; set; }
        public bool? IsEnabled { get; set; }
    }

}
