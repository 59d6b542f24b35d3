/*
 * Pairs a severity with a message and collects such pairs in a list that drops nulls and sorts by
 * severity, with helpers that count errors and warnings and join messages.
 */
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Desktop.Application.Abstractions
{
    public class ErrorQueryInfo
    {
        public ErrorQueryInfo(ErrorQueryType type, string message)
        {
            Type = type;
            Message = message;
        }

        public ErrorQueryType Type { get; }

        public string Message { get; }
    }

    /// <summary>
    /// The list is its own comparer, so Sort needs no outside ordering; the null-dropping Add and
    /// AddRange hide the List members and apply only when called through an ErrorQueryList
    /// reference.
    /// </summary>
    public class ErrorQueryList : List<ErrorQueryInfo>, IComparer<ErrorQueryInfo>
    {
        public ErrorQueryList()
        {
        }

        public ErrorQueryList(IEnumerable<ErrorQueryInfo> errorQueryInfos) : base(errorQueryInfos)
        {
        }

        /// <summary>
        /// The text is stored as given, null included.
        /// </summary>
        public void Add(ErrorQueryType errorQueryType, string text)
        {
            base.Add(new ErrorQueryInfo(errorQueryType, text));
        }

        public void Add(ErrorQueryInfo info)
        {
            if (info != null)
            {
                base.Add(info);
            }
        }

        /// <summary>
        /// A null values sequence throws from Where before anything is added.
        /// </summary>
        public void AddRange(IEnumerable<ErrorQueryInfo> values)
        {
            base.AddRange(values.Where(v => v != null));
        }

        /// <summary>
        /// Sorts in place, using this list as the comparer.
        /// </summary>
        public void Sort()
        {
            Sort(this);
        }

        /// <summary>
        /// Orders Error, Warning, Info, OK, then sorts items of the same severity by message; for
        /// example, a Warning against an OK gives -1, and two Errors compare their texts
        /// culture-sensitively, with a null message first.
        /// </summary>
        public int Compare(ErrorQueryInfo x, ErrorQueryInfo y)
        {
            // Errors filter to the top
            if (x.Type == ErrorQueryType.Error && y.Type != ErrorQueryType.Error) return -1;
            if (y.Type == ErrorQueryType.Error && x.Type != ErrorQueryType.Error) return 1;
            
            // Warnings just below
            if (x.Type == ErrorQueryType.Warning && y.Type.IsOneOf(ErrorQueryType.Info, ErrorQueryType.OK)) return -1;
            if (y.Type == ErrorQueryType.Warning && x.Type.IsOneOf(ErrorQueryType.Info, ErrorQueryType.OK)) return 1;

            // Info significantly lower
            if (x.Type == ErrorQueryType.Info && y.Type.IsOneOf(ErrorQueryType.OK)) return -1;
            if (y.Type == ErrorQueryType.Info && x.Type.IsOneOf(ErrorQueryType.OK)) return 1;
            
            // Fall back onto comparing the string
            return string.Compare(x.Message, y.Message);
        }
    }
    
    public static class ErrorQueryListExtensions
    {
        public static int GetErrorCount(this IEnumerable<ErrorQueryInfo> queryInfos)
        {
            return queryInfos.Count(x => x.Type == ErrorQueryType.Error);
        }
        
        public static int GetWarningCount(this IEnumerable<ErrorQueryInfo> queryInfos)
        {
            return queryInfos.Count(x => x.Type == ErrorQueryType.Warning);
        }

        /// <summary>
        /// Messages are joined with CRLF; with no queryType every message is used, and an empty or
        /// fully filtered sequence gives an empty string.
        /// </summary>
        public static string AggregateMessages(this IEnumerable<ErrorQueryInfo> queryInfos, ErrorQueryType? queryType = null)
        {
            if (queryType == null)
            {
                return string.Join("\r\n", queryInfos.Select(x => x.Message));
            }
            else
            {
                return string.Join("\r\n", queryInfos.Where(x => x.Type == queryType).Select(x => x.Message));
            }
        }
    }

}
