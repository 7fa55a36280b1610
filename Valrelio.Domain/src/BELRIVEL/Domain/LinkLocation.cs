namespace Valrelio.Domain
{

    /// <summary>
    /// 链接位置枚举
    /// </summary>
    public enum LinkLocation
    {
        //从搜索访问 3P产品
        SearchPart = 0,
        //从搜索访问 3P品牌
        SearchCategory = 1,
        //从搜索访问 3P FC
        SearchMFG = 2,
        //3P产品详情页
        ProductDetail = 3,
        //3P产品数据手册页 
        ProductPDF = 4, 
        //3P制造商页
        MFGDetail = 5,
        //文章列表 
        ArticleList = 6,
        //文章详情页 
        ArticleDetail = 7,
        //文章TAG列表页 
        ArticleTag = 8 
    }
}
