/*
 * Holds one group of ResFile entries under a shared TypeName. ProInfo exposes a list of these
 * groups as ResFilesGroup.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ResFileModel
    {
        /// <summary>
        /// TypeName
        /// </summary>

        public string TypeName
        {
            set;
            get;
        }

        /// <summary>
        /// ResFile
        /// </summary>

        public List<ResFile> ResFiles { set; get; }
    }
}
