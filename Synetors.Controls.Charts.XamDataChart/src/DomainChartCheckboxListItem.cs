/*
 * Holds one checkbox list entry as a string key, a string label and a selected flag, each a
 * settable property tagged with a ClientName equal to its own name.
 */
using System.Runtime.CompilerServices;
using System.Windows;

using Synetors.Controls.Primitives;
using Synetors.Controls.Grids;
using Synetors;


#region CLR Control and Event Wrappers for Javascript

#region Control and Event Wrappers


namespace Synetors.Controls.Charts
{
	[DontObfuscate]
	[DontHide]
	internal class DomainChartCheckboxListItem
	{
		[ClientName("key")]
		public string key
		{ get; set; }

		/// <summary>
		/// Starts as false, so a new item is unselected until set.
		/// </summary>
		[ClientName("isSelected")]
		public bool isSelected
		{ get; set; }

		[ClientName("label")]
		public string label
		{ get; set; }
	}
}

#endregion // Control and Event Wrappers

#endregion // CLR Control and Event Wrappers for Javascript
