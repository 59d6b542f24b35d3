/*
 * Exception type with the three standard constructors and no members of its own.
 */
using System;

namespace Synetors.Olap.FlatData
{
    public class InvalidEnumeratorException : Exception
    {
        public InvalidEnumeratorException() { }
        public InvalidEnumeratorException(string message) : base(message) { }
        public InvalidEnumeratorException(string message, Exception innerException) : base(message, innerException) { }
    }
}
