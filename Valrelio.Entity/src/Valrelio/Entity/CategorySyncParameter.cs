/*
 * Two request classes with the same six filters and no shared base type, so a filter added to one
 * is absent from the other.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class CategorySyncParameter
    {

        public string KeyWord
        {
            get;set;
        }

        public int? CategoryID
        {
            get;set;
        }

        public int? ParentID
        {
            get;set;
        }

        /// <summary>
        /// A list, so several MFGID values go in one request; null and an empty list are distinct
        /// states.
        /// </summary>
        public List<int> MFGID
        {
            get;set;
        }

        /// <summary>
        /// Nullable, so a request can leave the flag unset instead of sending false.
        /// </summary>
        public bool? IsPrecise
        {
            get;set;
        }

        public List<AttributeRequestModel> Attributes
        {
            get;set;
        }

    }


    public class MFGSyncParameter
    {
        public string KeyWord
        {
            get; set;
        }

        public int? CategoryID
        {
            get; set;
        }

        public int? ParentID
        {
            get; set;
        }

        public List<int> MFGID
        {
            get; set;
        }

        public bool? IsPrecise
        {
            get; set;
        }

        public List<AttributeRequestModel> Attributes
        {
            get; set;
        }
    }

}
