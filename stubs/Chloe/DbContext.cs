// Stand-in for the Chloe ORM: DbContext over one linq2db DataConnection (PostgreSQL through Npgsql).
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using LinqToDB;
using LinqToDB.Async;
using LinqToDB.Data;
using LinqToDB.DataProvider.PostgreSQL;

namespace Chloe
{
    public class DbContext : IDbContext
    {
        readonly ConditionalWeakTable<object, object[]> _tracked = new ConditionalWeakTable<object, object[]>();
        DbSession _session;

        public DbContext(string connectionString)
        {
            this.Db = new DataConnection(new DataOptions()
                .UsePostgreSQL(connectionString, o => o with { IdentifierQuoteMode = PostgreSQLIdentifierQuoteMode.Quote })
                .UseMappingSchema(EntityMap.Schema));
        }

        internal DataConnection Db { get; }

        static readonly MethodInfo GetTable = typeof(DataExtensions).GetMethod(nameof(DataExtensions.GetTable), [typeof(IDataContext)]);

        // linq2db's GetTable<T> wants a class; Chloe's API has no such constraint.
        internal IQueryable<T> Table<T>() => (IQueryable<T>)GetTable.MakeGenericMethod(typeof(T)).Invoke(null, [this.Db]);

        public IDbSession Session => _session ??= new DbSession(this.Db);

        public IQuery<TEntity> Query<TEntity>() => new QueryImpl<TEntity>(this, this.Table<TEntity>());

        public IQuery<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> predicate) => this.Query<TEntity>().Where(predicate);

        /// <summary>
        /// Reads only items 0 and 1 of the array, a join type and its condition, for exactly two
        /// tables. Chloe's JoinQuery also accepts three or more tables, with one type-and-condition
        /// pair for each added table, which this stub cannot express.
        /// </summary>
        public IJoinQuery<T1, T2> JoinQuery<T1, T2>(Expression<Func<T1, T2, object[]>> joinInfo)
        {
            var items = ((NewArrayExpression)joinInfo.Body).Expressions;
            var joinType = (JoinType)Expression.Lambda(items[0]).Compile().DynamicInvoke();
            var on = Expression.Lambda<Func<T1, T2, bool>>(ExprUtil.StripConvert(items[1]), joinInfo.Parameters);
            return ((QueryImpl<T1>)this.Query<T1>()).Join(this.Table<T2>(), on, joinType);
        }

        public TEntity QueryByKey<TEntity>(object key, bool tracking = false)
        {
            var q = this.Query<TEntity>().Where(KeyPredicate<TEntity>(key));
            return (tracking ? q.AsTracking() : q).FirstOrDefault();
        }

        public IQuery<T> SqlQuery<T>(string sql, object parameter) => new QueryImpl<T>(this, this.Db.Query<T>(sql, Params(parameter)).ToList().AsQueryable());

        public Task<List<T>> SqlQueryAsync<T>(string sql, object parameter) => this.Db.QueryToListAsync<T>(sql, Params(parameter));

        static object Params(object parameter) => parameter is string ? null : parameter;

        public void TrackEntity(object entity)
        {
            if (entity != null)
                _tracked.AddOrUpdate(entity, Snapshot(entity));
        }

        static object[] Snapshot(object entity) => EntityMap.Of(entity.GetType()).Columns.Select(p => p.GetValue(entity)).ToArray();

        public TEntity Insert<TEntity>(TEntity entity)
        {
            var map = EntityMap.Of(typeof(TEntity));
            if (map.Identity == null)
                this.Db.Insert(entity);
            else
                SetIdentity(map, entity, this.Db.InsertWithIdentity(entity));
            return entity;
        }

        public async Task<TEntity> InsertAsync<TEntity>(TEntity entity)
        {
            var map = EntityMap.Of(typeof(TEntity));
            if (map.Identity == null)
                await this.Db.InsertAsync(entity);
            else
                SetIdentity(map, entity, await this.Db.InsertWithIdentityAsync(entity));
            return entity;
        }

        static void SetIdentity(EntityMap map, object entity, object id)
        {
            var type = Nullable.GetUnderlyingType(map.Identity.PropertyType) ?? map.Identity.PropertyType;
            map.Identity.SetValue(entity, Convert.ChangeType(id, type));
        }

        /// <summary>
        /// Inserts one entity per statement through Insert and writes each identity back. Chloe's
        /// InsertRange instead batches rows into multi-row INSERT statements.
        /// </summary>
        public void InsertRange<TEntity>(List<TEntity> entities)
        {
            foreach (var entity in entities)
                this.Insert(entity);
        }

        public async Task InsertRangeAsync<TEntity>(List<TEntity> entities)
        {
            foreach (var entity in entities)
                await this.InsertAsync(entity);
        }

        // A tracked entity (TrackEntity, AsTracking, QueryByKey with tracking) writes only the columns changed since it was read.
        public int Update<TEntity>(TEntity entity)
        {
            var changed = this.ChangedColumns(entity);
            if (changed != null && changed.Count == 0)
                return 0;
            var n = changed == null ? this.Db.Update(entity) : this.Db.Update(entity, (e, c) => changed.Contains(c.MemberName));
            if (changed != null)
                this.TrackEntity(entity);
            return n;
        }

        public async Task<int> UpdateAsync<TEntity>(TEntity entity)
        {
            var changed = this.ChangedColumns(entity);
            if (changed != null && changed.Count == 0)
                return 0;
            var n = changed == null ? await this.Db.UpdateAsync(entity) : await this.Db.UpdateAsync(entity, (e, c) => changed.Contains(c.MemberName));
            if (changed != null)
                this.TrackEntity(entity);
            return n;
        }

        HashSet<string> ChangedColumns(object entity)
        {
            if (!_tracked.TryGetValue(entity, out var old))
                return null;
            var map = EntityMap.Of(entity.GetType());
            return map.Columns.Where((p, i) => !map.Keys.Contains(p) && !Equals(old[i], p.GetValue(entity))).Select(p => p.Name).ToHashSet();
        }

        public int Update<TEntity>(Expression<Func<TEntity, bool>> condition, Expression<Func<TEntity, TEntity>> content) => this.Table<TEntity>().Where(condition).Update(content);

        public Task<int> UpdateAsync<TEntity>(Expression<Func<TEntity, bool>> condition, Expression<Func<TEntity, TEntity>> content) => this.Table<TEntity>().Where(condition).UpdateAsync(content);

        public int Delete<TEntity>(TEntity entity) => this.Db.Delete(entity);

        public Task<int> DeleteAsync<TEntity>(TEntity entity) => this.Db.DeleteAsync(entity);

        public int Delete<TEntity>(Expression<Func<TEntity, bool>> condition) => this.Table<TEntity>().Where(condition).Delete();

        public Task<int> DeleteAsync<TEntity>(Expression<Func<TEntity, bool>> condition) => this.Table<TEntity>().Where(condition).DeleteAsync();

        public int DeleteByKey<TEntity>(object key) => this.Delete(KeyPredicate<TEntity>(key));

        static Expression<Func<TEntity, bool>> KeyPredicate<TEntity>(object key)
        {
            var p = Expression.Parameter(typeof(TEntity), "a");
            var prop = EntityMap.Of(typeof(TEntity)).Keys[0];
            var type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
            var v = Convert.ChangeType(key, type);
            Expression<Func<object>> value = () => v;
            return Expression.Lambda<Func<TEntity, bool>>(Expression.Equal(Expression.Property(p, prop), Expression.Convert(value.Body, prop.PropertyType)), p);
        }

        public ITransientTransaction BeginTransaction()
        {
            this.Db.BeginTransaction();
            return new TransientTransaction(this.Db);
        }

        public void UseTransaction(Action action)
        {
            this.Db.BeginTransaction();
            try
            {
                action();
                this.Db.CommitTransaction();
            }
            catch
            {
                this.Db.RollbackTransaction();
                throw;
            }
        }

        public void Dispose() => this.Db.Dispose();
    }

    internal sealed class DbSession : IDbSession
    {
        readonly DataConnection _db;

        public DbSession(DataConnection db) { _db = db; }

        public bool IsInTransaction => _db.Transaction != null;
        public void BeginTransaction() => _db.BeginTransaction();
        public void CommitTransaction() => _db.CommitTransaction();
        public void RollbackTransaction() => _db.RollbackTransaction();
        /// <summary>
        /// Takes command text only; Chloe's ExecuteNonQuery also accepts DbParam parameters.
        /// </summary>
        public int ExecuteNonQuery(string cmdText) => _db.Execute(cmdText);

        // Ends the work of a unit: an open transaction is rolled back and the connection closed; the context stays usable.
        public void Dispose()
        {
            if (_db.Transaction != null)
                _db.RollbackTransaction();
            _db.Close();
        }
    }

    internal sealed class TransientTransaction : ITransientTransaction
    {
        readonly DataConnection _db;

        public TransientTransaction(DataConnection db) { _db = db; }

        public void Commit() => _db.CommitTransaction();
        public void Rollback() => _db.RollbackTransaction();

        public void Dispose()
        {
            if (_db.Transaction != null)
                _db.RollbackTransaction();
        }
    }
}
