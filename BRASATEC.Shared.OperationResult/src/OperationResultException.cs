/*
 * An exception that carries an operation status next to its message, so a status can be thrown and
 * caught.
 */
using System;

namespace BRASATEC.Shared.OperationResult
{
    public class OperationResultException : Exception
    {
        public OperationResultStatus Result { get; private set; }

        public OperationResultException(string message, OperationResultStatus result) : base(message)
        {
            Result = result;
        }
    }
}
