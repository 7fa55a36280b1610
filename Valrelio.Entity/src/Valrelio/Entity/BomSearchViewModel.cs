/*
 * Holds one page of BomMaster records with its pager; the constructor creates both, so a fresh
 * instance starts empty rather than null.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class BomSearchViewModel
    {
        public BomSearchViewModel()
        {
            this.Pager = new Pager();
            MasterList = new List<BomMaster>();
        }

        public List<BomMaster> MasterList { get; set; }

        public Pager Pager { get; set; }
    }
}
