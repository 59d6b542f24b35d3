using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
	// Summary:
	//     A Simple interface that allows you to get items by an index
	[SwiftClassBoundInterface]
	internal interface IItemProvider
	{
		// Summary:
		//     Gets item at a specific index
		//
		// Parameters:
		//   index:
		//     The index of the item to return
		object GetItem(int index);
		//
		// Summary:
		//     The number of items in your collection.
		int Count
		{
			// Count bounds the valid indexes for GetItem, so callers should keep index in the
			// range 0 to Count minus one.
			get;
		}
		
	}
}
