// Stand-in for the Chloe ORM: the interfaces the shop's code calls; DbContext hands the work to linq2db.
using System.Linq.Expressions;

namespace Chloe
{
    public interface IDbContext : IDisposable
    {
        IDbSession Session { get; }
        IQuery<TEntity> Query<TEntity>();
        IQuery<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> predicate);
        IJoinQuery<T1, T2> JoinQuery<T1, T2>(Expression<Func<T1, T2, object[]>> joinInfo);
        TEntity QueryByKey<TEntity>(object key, bool tracking = false);
        IQuery<T> SqlQuery<T>(string sql, object parameter);
        Task<List<T>> SqlQueryAsync<T>(string sql, object parameter);
        void TrackEntity(object entity);
        TEntity Insert<TEntity>(TEntity entity);
        Task<TEntity> InsertAsync<TEntity>(TEntity entity);
        void InsertRange<TEntity>(List<TEntity> entities);
        Task InsertRangeAsync<TEntity>(List<TEntity> entities);
        int Update<TEntity>(TEntity entity);
        Task<int> UpdateAsync<TEntity>(TEntity entity);
        int Update<TEntity>(Expression<Func<TEntity, bool>> condition, Expression<Func<TEntity, TEntity>> content);
        Task<int> UpdateAsync<TEntity>(Expression<Func<TEntity, bool>> condition, Expression<Func<TEntity, TEntity>> content);
        int Delete<TEntity>(TEntity entity);
        Task<int> DeleteAsync<TEntity>(TEntity entity);
        int Delete<TEntity>(Expression<Func<TEntity, bool>> condition);
        Task<int> DeleteAsync<TEntity>(Expression<Func<TEntity, bool>> condition);
        int DeleteByKey<TEntity>(object key);
        ITransientTransaction BeginTransaction();
        void UseTransaction(Action action);
    }

    public interface IDbSession : IDisposable
    {
        bool IsInTransaction { get; }
        void BeginTransaction();
        void CommitTransaction();
        void RollbackTransaction();
        int ExecuteNonQuery(string cmdText);
    }

    public interface ITransientTransaction : IDisposable
    {
        void Commit();
        void Rollback();
    }

    /// <summary>
    /// Declares only a subset of Chloe's IQuery. Members such as TakePage, or Sum with a selector,
    /// are absent, so code calling them will not compile against this stub.
    /// </summary>
    public interface IQuery<T>
    {
        IQuery<T> Where(Expression<Func<T, bool>> predicate);
        IQuery<T> AsTracking();
        IOrderedQuery<T> OrderBy<K>(Expression<Func<T, K>> keySelector);
        IOrderedQuery<T> OrderByDesc<K>(Expression<Func<T, K>> keySelector);
        IQuery<TResult> Select<TResult>(Expression<Func<T, TResult>> selector);
        IGroupingQuery<T> GroupBy<K>(Expression<Func<T, K>> keySelector);
        IJoinQuery<T, TOther> LeftJoin<TOther>(Expression<Func<T, TOther, bool>> on);
        IJoinQuery<T, TOther> InnerJoin<TOther>(Expression<Func<T, TOther, bool>> on);
        IJoinQuery<T, TOther> InnerJoin<TOther>(IQuery<TOther> other, Expression<Func<T, TOther, bool>> on);
        IQuery<T> Take(int count);
        IQuery<T> Skip(int count);
        IQuery<T> Distinct();
        T First();
        T FirstOrDefault();
        T FirstOrDefault(Expression<Func<T, bool>> predicate);
        Task<T> FirstOrDefaultAsync();
        Task<T> FirstOrDefaultAsync(Expression<Func<T, bool>> predicate);
        List<T> ToList();
        Task<List<T>> ToListAsync();
        bool Any();
        int Count();
        Task<int> CountAsync();
        TResult Max<TResult>(Expression<Func<T, TResult>> selector);
    }

    public interface IOrderedQuery<T> : IQuery<T>
    {
        IOrderedQuery<T> ThenBy<K>(Expression<Func<T, K>> keySelector);
        IOrderedQuery<T> ThenByDesc<K>(Expression<Func<T, K>> keySelector);
    }

    public interface IJoinQuery<T1, T2>
    {
        IJoinQuery<T1, T2> Where(Expression<Func<T1, T2, bool>> predicate);
        IQuery<TResult> Select<TResult>(Expression<Func<T1, T2, TResult>> selector);
    }

    public interface IGroupingQuery<T>
    {
        IQuery<TResult> Select<TResult>(Expression<Func<T, TResult>> selector);
    }

    /// <summary>
    /// Only inner and left joins exist here; Chloe's JoinType also has RightJoin and FullJoin.
    /// </summary>
    public enum JoinType
    {
        InnerJoin,
        LeftJoin
    }

    /// <summary>Aggregates written inside Select/OrderBy lambdas; the query rewrites them, they never run.</summary>
    public static class Sql
    {
        public static int Count() => throw new NotSupportedException();
        /// <summary>
        /// Only int overloads of Sum and Average exist here. Chloe's Sql also has them for long,
        /// decimal, double and float, so lambdas aggregating those column types will not compile
        /// against this stub.
        /// </summary>
        public static int? Sum(int value) => throw new NotSupportedException();
        public static double? Average(int value) => throw new NotSupportedException();
    }

    public static class QueryExtensions
    {
        // A sum over no rows is 0.
        public static Task<decimal> SumAsync(this IQuery<decimal> query) => ((QueryImpl<decimal?>)query.Select(x => (decimal?)x)).SumAsync();
        public static Task<decimal> SumAsync(this IQuery<decimal?> query) => ((QueryImpl<decimal?>)query).SumAsync();
    }
}
