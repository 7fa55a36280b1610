namespace Valrelio.Entity
{
    /// <summary>
    /// 传感器类型-02
    /// </summary>
    public class Categorys
    {
        /// <summary>
        /// 原始分类
        /// </summary>
        public int? CategoryID { get; set; }

        /// <summary>
        /// 该分类下总量
        /// </summary>
        public long? Number { get; set; }

        /// <summary>
        /// 前端展示分类名
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// 子分类
        /// </summary>
        public List<Info_ChildCategorie> ChildCategories { get; set; }
    }
}
