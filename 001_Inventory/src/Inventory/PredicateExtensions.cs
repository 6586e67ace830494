/*
 * Joins several predicate expressions into one with OR. ParameterReplacer rewrites each later
 * expression so that it uses the first expression's parameter, so the combined lambda has a single
 * parameter.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;


namespace Inventory
{
    class ParameterReplacer : ExpressionVisitor
    {
        private readonly ParameterExpression source;
        private readonly ParameterExpression target;

        public ParameterReplacer(ParameterExpression source, ParameterExpression target)
        {
            this.source = source;
            this.target = target;
        }

        /// <summary>
        /// Only the exact source instance is swapped, and every other parameter is visited
        /// unchanged.
        /// </summary>
        protected override Expression VisitParameter(ParameterExpression node)
        {
            if (node == this.source)
            {
                return this.target;
            }

            return base.VisitParameter(node);
        }
    }
    public static class PredicateExtensions
    {
        public static Expression<Func<KeyValuePair<string, AlneNix.PlanItem>, bool>> OrElse<T>(params Expression<Func<KeyValuePair<string, AlneNix.PlanItem>, bool>>[] expressions)
        {
            // Wraps the array and forwards it to the extension overload for KeyValuePair<string,
            // PlanItem>.
            return (expressions.AsEnumerable()).OrElse<KeyValuePair<string, AlneNix.PlanItem>>();
        }

        public static Expression<Func<T, bool>> OrElse<T>(this IEnumerable<Expression<Func<T, bool>>> expressions)
        {
            expressions.Any();

            // Get the body of the first expression
            var firstExpression = expressions.First();
            Expression body = firstExpression.Body;
            var param = firstExpression.Parameters[0];

            foreach (var expression in expressions.Skip(1))
            {
                // Null entries after the first are skipped.
                if (AlneNix.TextExtensions.isNull(expression))
                    continue;

                // Make sure they share the same parameter
                var visitor = new ParameterReplacer(expression.Parameters[0], param);
                // The result nests to the left. For example, a, b and c give ((a || b) || c), and
                // each OrElse short-circuits.
                body = Expression.OrElse(body, visitor.Visit(expression.Body));
            }

            // Build a new expression with the combined body
            return Expression.Lambda<Func<T, bool>>(body, param);
        }
    }
}
