/*
 * Choices for handling a mouse press while another operation is in progress.
 */
namespace Synetors.Controls.Grids.Primitives
{
    internal enum MouseDownInProgressResult
    {
        CancelOperationAndContinue,
        CancelOperationAndSkip,
        IgnoreMouseDown
    }
}
