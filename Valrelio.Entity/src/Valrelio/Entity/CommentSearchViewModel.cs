/*
 * Holds one page of comments, an optional score and a per-level score breakdown; the constructor
 * creates the pager and comment list, but CommentScore stays null until assigned.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class CommentSearchViewModel
    {

        public CommentSearchViewModel()
        {
            this.Pager = new Pager();
            CommentList = new List<Comment>();
        }

        public Pager Pager { get; set; }

        public decimal? Score { get; set; }
        
        public CommentScore CommentScore { get; set;}

        public List<Comment> CommentList { get; set; }



    }

    /// <summary>
    /// Splits scores into an average plus a count and a rate for each level from five down to one;
    /// every member is nullable, so an absent value stays distinct from zero.
    /// </summary>
    public class CommentScore
    {
        public double? AvgScore { get; set; }
        public int? FiveScoreCount { get; set; }
        public int? FiveScoreRate { get; set; }
        public int? FourScoreCount { get; set; }
        public int? FourScoreRate { get; set; }
        public int? ThreeScoreCount { get; set; }
        public int? ThreeScoreRate { get; set; }
        public int? TwoScoreCount { get; set; }
        public int? TwoScoreRate { get; set; }
        public int? OneScoreCount { get; set; }
        public int? OneScoreRate { get; set; }
    }
}
