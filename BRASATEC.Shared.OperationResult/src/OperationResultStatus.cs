/*
 * Lists four operation outcomes. The later names are aliases that reuse those four values.
 */
namespace BRASATEC.Shared.OperationResult
{
    public enum OperationResultStatus
    {
        Success,
        Canceled,
        Warning,
        Failure,
        /// <summary>
        /// Aliases equal their target, so a switch with cases for both names will not compile.
        /// </summary>
        Cancelled = Canceled,
        IncompleteDueToCancellation = Canceled,
        Error = Failure,
        Fail = Failure,
        Failed = Failure
    }
}
