/*
 * Provides reflection helpers that turn a two-dimensional array into per-row arrays and call the
 * generic LINQ GroupBy and ToList on sequences whose element type is only known at run time. The
 * two static MethodInfo fields hold open generic definitions, closed with MakeGenericMethod on
 * each call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Synetors.Olap
{
    internal static class Extensions
    {
        //<summary>
        //Converts an array to a list of arrays.
        //</summary>
        internal static List<T[]> ToList<T>(this T[,] arrray)
        {
            List<T[]> result = new List<T[]>();

            for (int row = 0; row < arrray.GetLength(0); row++)
            {
                T[] rowArray = new T[arrray.GetLength(1)];

                for (int col = 0; col < arrray.GetLength(1); col++)
                {
                    rowArray[col] = arrray[row, col];
                }

                result.Add(rowArray);
            }

            return result;
        }

        /// <summary>
        /// This takes the first public generic GroupBy; the Invoke below passes only the source and
        /// the key selector, so that overload must take exactly those two arguments.
        /// </summary>
        static MethodInfo groupByMethodInfo = typeof(Queryable).GetMethods().Where(m => m.Name == "GroupBy" && m.IsGenericMethod).First();
        static MethodInfo toListMethodInfo = typeof(Enumerable).GetMethods().Where(m => m.Name == "ToList" && m.IsGenericMethod).First();

        
        [Browsable(false)]
        internal static IEnumerable GroupBy(this IEnumerable items, LambdaExpression groupByExpression, Type sourceType, Type keyType)
        {
            // The lambda must match Expression<Func<sourceType, keyType>>, and AsQueryable wraps
            // the untyped items so the Queryable overload accepts them.
            MethodInfo method = groupByMethodInfo.MakeGenericMethod(sourceType, keyType);

            IEnumerable result = (IEnumerable)method.Invoke(null, new object[] { items.AsQueryable(), groupByExpression });

            return result;
        }

        /// <summary>
        /// Callers can close ToList once here and reuse it through ToList(source, methodInfo),
        /// instead of calling MakeGenericMethod on every call as the Type overload does.
        /// </summary>
        internal static MethodInfo GetToListMethod(Type sourceType)
        {
            return toListMethodInfo.MakeGenericMethod(sourceType);
        }

        internal static IList ToList(this IEnumerable source, MethodInfo methodInfo)
        {
            IList result = (IList)methodInfo.Invoke(null, new object[] { source });

            return result;
        }

        internal static IList ToList(this IEnumerable source, Type sourceType)
        {
            MethodInfo method = toListMethodInfo.MakeGenericMethod(sourceType);

            IList result = (IList)method.Invoke(null, new object[] { source });

            return result;
        }
    }
}
