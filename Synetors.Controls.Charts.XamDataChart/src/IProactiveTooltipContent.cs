/*
 * Tooltip content implements this to be notified when its data context has been updated.
 */
namespace Synetors.Controls.Charts
{
	public interface IProactiveTooltipContent
	{
		void DataContextUpdated(object dataContext);
	}
}
