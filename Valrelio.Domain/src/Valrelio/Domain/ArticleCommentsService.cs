/*
 * Declares the article comments service, which adds no members to its base class.
 */
using Valrelio.Entity;
using System.Linq.Expressions;
using TALVARIO.Util;
using TALVARIO.DB;
using TALVARIO.AutoMapper;

namespace Valrelio.Domain
{
    public class ArticleCommentsService : AppServiceBase<ArticleComments>, IArticleCommentsService
    {

    }
}
