using System.Collections.Generic;

namespace BRASATEC.Application
{
    public enum ErrorQueryType { OK, Info, Warning, Error }

    public class ErrorQueryInfo
    {
        public ErrorQueryInfo(ErrorQueryType type, string message)
        {
            Type = type;
            Message = message;
        }

        public ErrorQueryType Type { get; private set; }

        public string Message { get; private set; }
    }

    /// <summary>
    /// The problems an object reports; messages are format strings with their arguments.
    /// </summary>
    public class ErrorQueryList : List<ErrorQueryInfo>
    {
        /// <summary>
        /// Adds an error.
        /// </summary>
        public void Add(string format, params object[] args)
        {
            Add(ErrorQueryType.Error, format, args);
        }

        public void Add(ErrorQueryType type, string format, params object[] args)
        {
            Add(new ErrorQueryInfo(type, args.Length == 0 ? format : string.Format(format, args)));
        }
    }

    /// <summary>
    /// An object that lists what keeps it from being used; obj is what it is checked against.
    /// </summary>
    public interface ISupportErrorQueries
    {
        IEnumerable<ErrorQueryInfo> QueryErrors(object obj);
    }
}
