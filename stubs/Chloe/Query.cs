// Stand-in for the Chloe ORM: IQuery and its join/grouping forms, rewritten into linq2db LINQ queries.
using System.Linq.Expressions;
using LinqToDB;
using LinqToDB.Async;

namespace Chloe
{
    internal class QueryImpl<T> : IOrderedQuery<T>
    {
        internal readonly DbContext Ctx;
        internal readonly IQueryable<T> Source;
        readonly bool _tracking;

        public QueryImpl(DbContext ctx, IQueryable<T> source, bool tracking = false)
        {
            this.Ctx = ctx;
            this.Source = source;
            _tracking = tracking;
        }

        QueryImpl<T> With(IQueryable<T> source) => new QueryImpl<T>(this.Ctx, source, _tracking);

        T Track(T entity)
        {
            if (_tracking && entity != null)
                this.Ctx.TrackEntity(entity);
            return entity;
        }

        List<T> Track(List<T> list)
        {
            if (_tracking)
                list.ForEach(e => this.Ctx.TrackEntity(e));
            return list;
        }

        public IQuery<T> Where(Expression<Func<T, bool>> predicate) => this.With(this.Source.Where(predicate));
        public IQuery<T> AsTracking() => new QueryImpl<T>(this.Ctx, this.Source, true);
        public IOrderedQuery<T> OrderBy<K>(Expression<Func<T, K>> keySelector) => this.Order(keySelector, nameof(Queryable.OrderBy));
        public IOrderedQuery<T> OrderByDesc<K>(Expression<Func<T, K>> keySelector) => this.Order(keySelector, nameof(Queryable.OrderByDescending));
        public IOrderedQuery<T> ThenBy<K>(Expression<Func<T, K>> keySelector) => this.Order(keySelector, nameof(Queryable.ThenBy));
        public IOrderedQuery<T> ThenByDesc<K>(Expression<Func<T, K>> keySelector) => this.Order(keySelector, nameof(Queryable.ThenByDescending));

        QueryImpl<T> Order(LambdaExpression key, string method)
        {
            var e = this.Source.Expression;
            // After GroupBy(...).Select(...) the sort goes under the Select, where the group's aggregates (Sql.Count()) exist.
            if (e is MethodCallExpression call && call.Method.DeclaringType == typeof(Queryable) && call.Method.Name == nameof(Queryable.Select)
                && ExprUtil.ElementType(call.Arguments[0].Type) is Type g && g.IsGenericType && g.GetGenericTypeDefinition() == typeof(IGrouping<,>))
            {
                var sel = (LambdaExpression)ExprUtil.StripQuote(call.Arguments[1]);
                var body = ExprUtil.Replace(key.Body, key.Parameters[0], sel.Body);
                body = new SqlRewriter(sel.Parameters[0], Expression.Parameter(g.GetGenericArguments()[1], "x"), typeof(Enumerable), null).Visit(body);
                var inner = Expression.Call(typeof(Queryable), method, [g, body.Type], call.Arguments[0], Expression.Quote(Expression.Lambda(body, sel.Parameters[0])));
                return this.With(this.Source.Provider.CreateQuery<T>(Expression.Call(call.Method, inner, call.Arguments[1])));
            }
            return this.With(this.Source.Provider.CreateQuery<T>(Expression.Call(typeof(Queryable), method, [typeof(T), key.ReturnType], e, Expression.Quote(key))));
        }

        public IQuery<TResult> Select<TResult>(Expression<Func<T, TResult>> selector)
        {
            if (!ExprUtil.HasSql(selector.Body))
                return new QueryImpl<TResult>(this.Ctx, this.Source.Select(selector));
            // Aggregates over the whole query: one row of scalar subqueries.
            var body = new SqlRewriter(this.Source.Expression, selector.Parameters[0], typeof(Queryable), null).Visit(selector.Body);
            return new QueryImpl<TResult>(this.Ctx, this.Ctx.Db.SelectQuery(Expression.Lambda<Func<TResult>>(body)));
        }

        public IGroupingQuery<T> GroupBy<K>(Expression<Func<T, K>> keySelector) => new GroupingQueryImpl<T, K>(this.Ctx, this.Source, keySelector);

        public IJoinQuery<T, TOther> LeftJoin<TOther>(Expression<Func<T, TOther, bool>> on) => this.Join(this.Ctx.Table<TOther>(), on, JoinType.LeftJoin);
        public IJoinQuery<T, TOther> InnerJoin<TOther>(Expression<Func<T, TOther, bool>> on) => this.Join(this.Ctx.Table<TOther>(), on, JoinType.InnerJoin);
        public IJoinQuery<T, TOther> InnerJoin<TOther>(IQuery<TOther> other, Expression<Func<T, TOther, bool>> on) => this.Join(((QueryImpl<TOther>)other).Source, on, JoinType.InnerJoin);

        internal IJoinQuery<T, T2> Join<T2>(IQueryable<T2> other, Expression<Func<T, T2, bool>> on, JoinType joinType)
        {
            Expression<Func<T, T2, JoinPair<T, T2>>> pair = (a, b) => new JoinPair<T, T2> { A = a, B = b };
            var q = joinType == JoinType.LeftJoin ? LinqExtensions.LeftJoin(this.Source, other, on, pair) : LinqExtensions.InnerJoin(this.Source, other, on, pair);
            return new JoinQueryImpl<T, T2>(this.Ctx, q);
        }

        public IQuery<T> Take(int count) => this.With(this.Source.Take(count));
        public IQuery<T> Skip(int count) => this.With(this.Source.Skip(count));
        public IQuery<T> Distinct() => this.With(this.Source.Distinct());
        public T First() => this.Track(this.Source.First());
        public T FirstOrDefault() => this.Track(this.Source.FirstOrDefault());
        public T FirstOrDefault(Expression<Func<T, bool>> predicate) => this.Track(this.Source.FirstOrDefault(predicate));
        public async Task<T> FirstOrDefaultAsync() => this.Track(await this.Source.FirstOrDefaultAsync());
        public async Task<T> FirstOrDefaultAsync(Expression<Func<T, bool>> predicate) => this.Track(await this.Source.FirstOrDefaultAsync(predicate));
        public List<T> ToList() => this.Track(this.Source.ToList());
        public async Task<List<T>> ToListAsync() => this.Track(await this.Source.ToListAsync());
        public bool Any() => this.Source.Any();
        public int Count() => this.Source.Count();
        public Task<int> CountAsync() => this.Source.CountAsync();

        internal async Task<decimal> SumAsync() => await AsyncExtensions.SumAsync((IQueryable<decimal?>)this.Source) ?? 0;

        // Max over no rows gives the type's default, so it is read as nullable first.
        public TResult Max<TResult>(Expression<Func<T, TResult>> selector)
        {
            var type = typeof(TResult).IsValueType && Nullable.GetUnderlyingType(typeof(TResult)) == null ? typeof(Nullable<>).MakeGenericType(typeof(TResult)) : typeof(TResult);
            var lambda = Expression.Lambda(Expression.Convert(selector.Body, type), selector.Parameters);
            var value = this.Source.Provider.Execute(Expression.Call(typeof(Queryable), nameof(Queryable.Max), [typeof(T), type], this.Source.Expression, Expression.Quote(lambda)));
            return value == null ? default : (TResult)value;
        }
    }

    internal sealed class JoinPair<T1, T2>
    {
        public T1 A { get; set; }
        public T2 B { get; set; }
    }

    internal sealed class JoinQueryImpl<T1, T2> : IJoinQuery<T1, T2>
    {
        readonly DbContext _ctx;
        readonly IQueryable<JoinPair<T1, T2>> _source;

        public JoinQueryImpl(DbContext ctx, IQueryable<JoinPair<T1, T2>> source)
        {
            _ctx = ctx;
            _source = source;
        }

        public IJoinQuery<T1, T2> Where(Expression<Func<T1, T2, bool>> predicate) => new JoinQueryImpl<T1, T2>(_ctx, _source.Where(OnPair<bool>(predicate)));

        public IQuery<TResult> Select<TResult>(Expression<Func<T1, T2, TResult>> selector) => new QueryImpl<TResult>(_ctx, _source.Select(OnPair<TResult>(selector)));

        // (a, b) => body  becomes  p => body with a = p.A, b = p.B
        static Expression<Func<JoinPair<T1, T2>, R>> OnPair<R>(LambdaExpression lambda)
        {
            var p = Expression.Parameter(typeof(JoinPair<T1, T2>), "p");
            var body = ExprUtil.Replace(lambda.Body, lambda.Parameters[0], Expression.Property(p, nameof(JoinPair<T1, T2>.A)));
            body = ExprUtil.Replace(body, lambda.Parameters[1], Expression.Property(p, nameof(JoinPair<T1, T2>.B)));
            return Expression.Lambda<Func<JoinPair<T1, T2>, R>>(body, p);
        }
    }

    internal sealed class GroupingQueryImpl<T, K> : IGroupingQuery<T>
    {
        readonly DbContext _ctx;
        readonly IQueryable<T> _source;
        readonly Expression<Func<T, K>> _key;

        public GroupingQueryImpl(DbContext ctx, IQueryable<T> source, Expression<Func<T, K>> key)
        {
            _ctx = ctx;
            _source = source;
            _key = key;
        }

        // a => new { a.Key1, X = Sql.Sum(a.Y) }  becomes  g => new { g.Key..., X = g.Sum(a => a.Y) }
        public IQuery<TResult> Select<TResult>(Expression<Func<T, TResult>> selector)
        {
            var g = Expression.Parameter(typeof(IGrouping<K, T>), "g");
            var a = selector.Parameters[0];
            var keyBody = ExprUtil.Replace(_key.Body, _key.Parameters[0], a);
            Expression gKey = Expression.Property(g, nameof(IGrouping<K, T>.Key));
            var keys = new List<(string, Expression)> { (keyBody.ToString(), gKey) };
            if (keyBody is NewExpression nk && nk.Members != null)
                keys.AddRange(nk.Arguments.Select((arg, i) => (arg.ToString(), (Expression)Expression.MakeMemberAccess(gKey, nk.Members[i]))));
            var body = new SqlRewriter(g, a, typeof(Enumerable), keys).Visit(selector.Body);
            return new QueryImpl<TResult>(_ctx, _source.GroupBy(_key).Select(Expression.Lambda<Func<IGrouping<K, T>, TResult>>(body, g)));
        }
    }

    internal static class ExprUtil
    {
        public static Expression Replace(Expression body, ParameterExpression from, Expression to) => new Replacer(from, to).Visit(body);

        public static Expression StripConvert(Expression e)
        {
            while (e is UnaryExpression u && (u.NodeType == ExpressionType.Convert || u.NodeType == ExpressionType.ConvertChecked))
                e = u.Operand;
            return e;
        }

        public static Expression StripQuote(Expression e) => e is UnaryExpression u && u.NodeType == ExpressionType.Quote ? u.Operand : e;

        public static Type ElementType(Type seq) => seq.GetInterfaces().Append(seq).FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))?.GetGenericArguments()[0];

        public static bool HasSql(Expression e)
        {
            var finder = new SqlFinder();
            finder.Visit(e);
            return finder.Found;
        }

        sealed class Replacer(ParameterExpression from, Expression to) : ExpressionVisitor
        {
            protected override Expression VisitParameter(ParameterExpression node) => node == from ? to : node;
        }

        sealed class SqlFinder : ExpressionVisitor
        {
            public bool Found;

            protected override Expression VisitMethodCall(MethodCallExpression node)
            {
                Found |= node.Method.DeclaringType == typeof(Sql);
                return base.VisitMethodCall(node);
            }
        }
    }

    // Sql.Count()/Sum(x)/Average(x) over item become Count/Sum/Average over source (a group or a whole query); key expressions become g.Key.
    internal sealed class SqlRewriter(Expression source, ParameterExpression item, Type linq, List<(string Text, Expression To)> keys) : ExpressionVisitor
    {
        public override Expression Visit(Expression node)
        {
            if (node != null && keys != null && node.NodeType != ExpressionType.Parameter)
            {
                var text = node.ToString();
                foreach (var key in keys)
                    if (key.Text == text)
                        return key.To;
            }
            return base.Visit(node);
        }

        protected override Expression VisitMethodCall(MethodCallExpression node)
        {
            if (node.Method.DeclaringType != typeof(Sql))
                return base.VisitMethodCall(node);
            if (node.Method.Name == nameof(Sql.Count))
                return Expression.Call(linq, nameof(Enumerable.Count), [item.Type], source);
            var arg = node.Arguments[0];
            if (Nullable.GetUnderlyingType(arg.Type) == null)
                arg = Expression.Convert(arg, typeof(Nullable<>).MakeGenericType(arg.Type));
            var lambda = Expression.Lambda(arg, item);
            Expression call = Expression.Call(linq, node.Method.Name, [item.Type], source, linq == typeof(Queryable) ? Expression.Quote(lambda) : lambda);
            return call.Type == node.Type ? call : Expression.Convert(call, node.Type);
        }
    }
}
