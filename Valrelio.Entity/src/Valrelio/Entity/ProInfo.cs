/*
 * Holds the full detail of one part in a single object: its identity (PID, part numbers, and the
 * manufacturer with id, URL and icon), category and parent category, package, descriptions and an
 * attribute list, image and datasheet links, price, distributor count, stock total, active and
 * RoHS flags, and an update time. It also nests the related lists: CAD data, ProReplacementModel
 * substitutes, ResFileModel groups of ResFile entries, and FAQs. Every value field is nullable, so
 * a field left unset reads as null rather than 0 or false.
 */
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
   /// <summary>
   /// No list is initialized here, so a record built without them has null, not empty, Attributes,
   /// ProReplacementModel, ResFilesGroup and FAQs. Code that iterates them must check for null
   /// first.
   /// </summary>
   public class ProInfo
    {
        /// <summary>
        /// PID
        /// </summary>
        public int? PID { get; set; }
        /// <summary>
        /// MFGPartNo
        /// </summary>
        public string MFGPartNo { get; set; }
        /// <summary>
        /// StandPartNo
        /// </summary>
        public string StandPartNo { get; set; }
        /// <summary>
        /// MFG
        /// </summary>
        public string MFG { get; set; }
        /// <summary>
        /// MFGUrl
        /// </summary>
        public string MFGUrl { get; set; }
        /// <summary>
        /// MFGID
        /// </summary>
        public int? MFGID { get; set; }
        /// <summary>
        /// Category
        /// </summary>
        public string Category { get; set; }
        /// <summary>
        /// CategoryID
        /// </summary>
        public int? CategoryID { get; set; }
        /// <summary>
        /// ParentCategory
        /// </summary>
        public string ParentCategory { get; set; }
        /// <summary>
        /// ParentID
        /// </summary>
        public int? ParentID { get; set; }
        /// <summary>
        /// Package
        /// </summary>
        public string Package { get; set; }
        /// <summary>
        /// Holds a second package string next to Package. The class sets no link between the two,
        /// so any mapping from one to the other is done by whoever fills the object.
        /// </summary>
        public string StandPackage { get; set; }
        /// <summary>
        /// PassiveParam
        /// </summary>
        public string PassiveParam { get; set; }
        /// <summary>
        /// ProductOverview
        /// </summary>
        public string ProductOverview { get; set; }
        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// MFGDescription
        /// </summary>
        public string MFGDescription { get; set; }
        /// <summary>
        /// Attributes
        /// </summary>
        public List<AttributesModel> Attributes { get; set; }
        /// <summary>
        /// PicUrl
        /// </summary>
        public string PicUrl { get; set; }
        /// <summary>
        /// PdfName
        /// </summary>
        public string PdfName { get; set; }
        /// <summary>
        /// PdfUrl
        /// </summary>
        public string PdfUrl { get; set; }
        /// <summary>
        /// Price
        /// </summary>
        public double? Price { get; set; }
        /// <summary>
        /// DistributorCount
        /// </summary>
        public int? DistributorCount { get; set; }
        /// <summary>
        /// IsActive
        /// </summary>
        public bool? IsActive { get; set; }
        /// <summary>
        /// IsRoHS
        /// </summary>
        public bool? IsRoHS { get; set; }
        /// <summary>
        /// MfgIconPath
        /// </summary>
        public string MfgIconPath { get; set; }
        /// <summary>
        /// StockTotal
        /// </summary>
        public int? StockTotal { get; set; }
        /// <summary>
        /// 包含sw3d和pcb clm
        /// </summary>
        public CADModel CADModel { get; set; }
        /// <summary>
        /// 替代料
        /// </summary>
        public List<ProReplacementModel> ProReplacementModel { get; set; }
        /// <summary>
        /// 资源文件区
        /// </summary>
        public List<ResFileModel> ResFilesGroup { get; set; }
        /// <summary>
        /// 常见问题区
        /// </summary>
        public List<ProductFaqsModel> FAQs { get; set; }
        ///<summary>
        ///UpdateTime
        ///</summary>
        public DateTime? UpdateTime { get; set; }
    }
}
