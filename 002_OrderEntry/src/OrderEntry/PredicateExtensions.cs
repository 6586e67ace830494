/*
 * Merges several predicate expressions over one element type into a single lambda joined by
 * short-circuit OR, so the combined test stays an expression tree. Each later expression has its
 * own parameter, and ParameterReplacer rewrites it to the first expression's parameter before
 * joining, since a lambda body may only reference parameters it declares.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AlneNix;

namespace OrderEntry
{
    public static class PredicateExtensions
    {
        /// <summary>
        /// This params overload only forwards to the sequence overload, and T does not appear in
        /// its signature.
        /// </summary>
        public static System.Linq.Expressions.Expression<System.Func<System.Collections.Generic.KeyValuePair<string, AlneNix.PlanItem>, bool>> OrElse<T>(params System.Linq.Expressions.Expression<System.Func<System.Collections.Generic.KeyValuePair<string, AlneNix.PlanItem>, bool>>[] expressions)
        {
            return OrElse(expressions.AsEnumerable<System.Linq.Expressions.Expression<System.Func<System.Collections.Generic.KeyValuePair<string, AlneNix.PlanItem>, bool>>>());
        }

        public static System.Linq.Expressions.Expression<System.Func<T, bool>> OrElse<T>(this IEnumerable<System.Linq.Expressions.Expression<System.Func<T, bool>>> expressions)
        {
            expressions.Any();

            // The first expression supplies both the starting body and the shared parameter, and
            // an empty sequence makes First throw.
            var first = expressions.First();
            var body = first.Body;
            var param = first.Parameters[0];

            foreach (var expression in expressions.Skip(1))
            {
                if (expression.isNull())
                    continue;
                var visitor = new ParameterReplacer(expression.Parameters[0], param);
                // Example: x => x.Value == a and y => y.Key == k become x => x.Value == a || x.Key
                // == k.
                body = System.Linq.Expressions.Expression.OrElse(body, visitor.Visit(expression.Body));
            }

            return System.Linq.Expressions.Expression.Lambda<Func<T, bool>>(body, param);
        }
    }

    class ParameterReplacer : System.Linq.Expressions.ExpressionVisitor
    {
        private readonly System.Linq.Expressions.ParameterExpression _originalParam;
        private readonly System.Linq.Expressions.ParameterExpression _newParameterExpression;

        public ParameterReplacer(System.Linq.Expressions.ParameterExpression originalParam, System.Linq.Expressions.ParameterExpression newParameterExpression)
        {
            _originalParam = originalParam;
            _newParameterExpression = newParameterExpression;
        }

        protected override System.Linq.Expressions.Expression VisitParameter(System.Linq.Expressions.ParameterExpression node)
        {
            if (node == _originalParam)
                return _newParameterExpression;
            return base.VisitParameter(node);
        }
    }
}
