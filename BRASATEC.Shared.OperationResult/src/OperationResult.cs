/*
 * Holds an operation's status and an optional message. The generic subclass adds a model of any
 * type next to that status.
 */
namespace BRASATEC.Shared.OperationResult
{
    public class OperationResult
    {
        public OperationResult()
        {
            // A result built with no arguments counts as success, and its message stays null.
            Status = OperationResultStatus.Success;
        }

        public OperationResult(OperationResultStatus status, string message = null)
        {
            Status = status;
            Message = message;
        }

        public OperationResultStatus Status { get; set; }

        public string Message { get; set; }
    }

    public class OperationResult<TModel> : OperationResult
    {
        public OperationResult(OperationResultStatus status, string message, TModel model) : base(status, message)
        {
            Model = model;
        }

        public TModel Model { get; set; }
    }
}
