/*
 * Holds one promotion's name, numeric type, minimum charge, deduction and description, all
 * optional.
 */
namespace BELRIVEL.Entity
{
    public class PromotionOutputDto
    {
        public string ActivityName { get; set; }
        public int? ActivityType { get; set; }
        public decimal? MinCharge { get; set; }
        public decimal? Deduction { get; set; }
        public string Description { get; set; }
    }
}
