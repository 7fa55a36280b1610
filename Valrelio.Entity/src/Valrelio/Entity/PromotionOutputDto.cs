/*
 * A promotion's name, type code, minimum charge, deduction and description. All of its numbers are
 * nullable.
 */
namespace Valrelio.Entity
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
