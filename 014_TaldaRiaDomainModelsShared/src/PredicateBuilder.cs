/*
 * Composes boolean lambda expressions into a single filter that stays an expression tree, so it
 * can be used in queries.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace TaldaRia.Domain.Models.Shared
{
    public static class PredicateBuilder
    {
        /// <summary>
        /// True seeds a chain of And calls and False seeds a chain of Or calls, since neither
        /// changes the outcome of the first real condition.
        /// </summary>
        public static Expression<Func<T, bool>> True<T>() { return f => true; }
        public static Expression<Func<T, bool>> False<T>() { return f => false; }

        public static Expression<Func<T, bool>> Or<T>(
            this Expression<Func<T, bool>> expr1,
            Expression<Func<T, bool>> expr2)
        {
            // expr2 is invoked with expr1's parameters so that both bodies test the same argument,
            // and the two are joined with short-circuit OrElse; And below does the same with
            // AndAlso.
            var invokedExpr = Expression.Invoke(expr2, expr1.Parameters.Cast<Expression>());
            return Expression.Lambda<Func<T, bool>>
                  (Expression.OrElse(expr1.Body, invokedExpr), expr1.Parameters);
        }

        public static Expression<Func<T, bool>> And<T>(
            this Expression<Func<T, bool>> expr1,
            Expression<Func<T, bool>> expr2)
        {
            var invokedExpr = Expression.Invoke(expr2, expr1.Parameters.Cast<Expression>());
            return Expression.Lambda<Func<T, bool>>
                  (Expression.AndAlso(expr1.Body, invokedExpr), expr1.Parameters);
        }
    }
}
