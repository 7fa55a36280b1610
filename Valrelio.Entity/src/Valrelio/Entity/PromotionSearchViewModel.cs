/*
 * Wraps a promotion list that stays null until assigned.
 */
using Valrelio.Model.PagerModel;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class PromotionSearchViewModel
    {
        public List<PromotionEx> PromotionList { get; set; }
    }
}
