/*
 * Carries one batch of index entries plus LastId. LastId is non-nullable, so an empty batch still
 * reports a number, 0 by default.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class PullProductIndexRespModel
    {
        /// <summary>
        /// 本次最大PID
        /// </summary>
        public int LastId { get; set; }
        /// <summary>
        /// PullProductIndexModel
        /// </summary>
        public List<PullProductIndexModel> PullProductIndexList { get; set; }

    }
}
