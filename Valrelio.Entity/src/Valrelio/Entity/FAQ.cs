/*
 * A plain question, answer and link triple with no ORM mapping.
 */
namespace Valrelio.Entity
{
    public class FAQ
    {
        public string Question { get; set; }

        public string Answer { get; set; }

        public string LinkUrl { get; set; }
    }
}
