/*
 * One FAQ entry: a question, its answer and a link.
 */
namespace Valrelio.Entity
{
    public class ProductFaqsModel
    {

        public string Question { get; set; }
        public string Answer {get;set;}

        public string Link {get;set;}
    }
}
