/*
 * CategoryRelation pairs an int NewID with a Guid OldID, along with a parent id and names. It has
 * no primary key attribute.
 */
namespace Valrelio.Entity
{
    [Chloe.Annotations.Table(Name ="CategoryRelation")]
    public class CategoryRelation
    {
        public int? NewID { get; set; }
        public Guid? OldID { get; set; }
        public Guid? ParentID { get; set; }
        public string PStandName { get; set; }
        public string StandName { get; set; }
        public string PCustomName { get; set; }
        public string CustomName { get; set; }
        public string CategoryName { get; set; }
    }
}
