/*
 * Holds one category entry in search results: its name, id and a long CategoryNumber, plus a
 * parent given as ParentID and ParentCategory. All numbers are nullable, so a missing parent stays
 * null rather than 0.
 */
namespace Valrelio.Entity
{
    public class SearchCategoryModel
    {
        /// <summary>
        /// Category
        /// </summary>
        public string Category { get; set; }
        /// <summary>
        /// CategoryID
        /// </summary>
        public int? CategoryID { get; set; }
        ///<summary>
        ///CategoryNumber
        ///</summary>
        public long? CategoryNumber { get; set; }
        /// <summary>
        /// RelatedCategoryID
        /// </summary>
        public int? ParentID { get; set; }
        /// <summary>
        /// RelatedCategory
        /// </summary>
        public string ParentCategory { get; set; }
    }
}
