/*
 * Lifecycle stages of a mouse operation, from not started through ending or cancelling.
 */
namespace Synetors.Controls.Grids.Primitives
{
	enum MouseOperationState
	{
		
		NotStarted,		
		Starting,
		Started,
		Ending,		
		Cancelling,
	}
}
