namespace BELRIVEL.Entity
{
    /// <summary>
    /// xml 
    /// </summary>
    public class ArticXmlDto
    {
        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 文件路径
        /// </summary>
        public string Path { get; set; }
    }
}
