/*
 * Describes one resource file of a part: the owning PID with manufacturer and part number, a
 * resource type given as both ResTypeID and ResType, the file's name, URL and extension, and a
 * ResPageSize. ResFileModel groups lists of these under a TypeName, and ProInfo.ResFilesGroup
 * holds those groups.
 */
namespace Valrelio.Entity
{
    public class ResFile
    {
        /// <summary>
        /// PID
        /// </summary>
        public int? PID { get; set; }
        /// <summary>
        /// ResTypeID
        /// </summary>
        public int? ResTypeID { get; set; }
        /// <summary>
        /// ResType
        /// </summary>
        public string ResType { get; set; }
        /// <summary>
        /// Mfg
        /// </summary>
        public string Mfg { get; set; }
        /// <summary>
        /// MfgPartNo
        /// </summary>
        public string MfgPartNo { get; set; }
        /// <summary>
        /// ResPageSize
        /// </summary>
        public int? ResPageSize { get; set; }
        /// <summary>
        /// ResName
        /// </summary>
        public string ResName { get; set; }
        /// <summary>
        /// ResUrl
        /// </summary>
        public string ResUrl { get; set; }
        /// <summary>
        /// FileExt
        /// </summary>
        public string FileExt { get; set; }
    }
}
