/*
 * Download URLs for a part's CAD model archive, schematic symbol image and PCB footprint image.
 */
namespace Valrelio.Entity
{
    public class CADModel
    {
        //CAD模型压缩包下载地址
        public string CADModelsUrl { get; set; }
        //原理图符号图片下载地址
        public string SymbolImageUrl { get; set; }
        //PCB封装图片下载地址
        public string FootprintImageUrl { get; set; }
    }
}
