/*
 * Wraps a list of RelatedProductInfo entries together with one PrefixImg string shared by every
 * entry in the list.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
  public partial class RelatedProductModel
    {
        /// <summary>
        /// RelatedProductInfos
        /// </summary>
        public List<RelatedProductInfo> RelatedProductInfos { get; set; }

        /// <summary>
        /// 图片域名
        /// </summary>
        public string PrefixImg { get; set; }


    }
}
