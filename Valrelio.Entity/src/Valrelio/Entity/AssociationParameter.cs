/*
 * Association search request holding one keyword.
 */
namespace Valrelio.Entity
{
    public class AssociationParameter
    {
        /// <summary>
        /// 搜索关键字
        /// </summary>
        public string Keyword { get; set; }
    }
}
