/*
 * Wraps one PromotionList, which has no initializer and starts null.
 */
namespace BELRIVEL.Entity;

public class PromotionSearchViewModel
{
    public List<PromotionEx> PromotionList { get; set; }
}
