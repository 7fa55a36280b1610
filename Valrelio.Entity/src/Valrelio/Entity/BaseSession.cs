/*
 * Defines a generic session carrying only a UserID whose type is set by T.
 */
namespace Valrelio.Entity
{
    public class BaseSession<T> : ISession
    {  /// <summary>
       /// UserID 用int类型 需要统一修改BaseSession
       /// </summary>
        public T UserID { get; set; }
    }
}
