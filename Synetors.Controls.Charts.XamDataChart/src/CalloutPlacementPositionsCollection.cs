using System;
using System.Collections.ObjectModel;
using Synetors.Controls.Interactions.Primitives;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// A collection of <see cref="CalloutPlacementPositions"/> items.
	/// </summary>
	[Serializable]
    [System.Runtime.CompilerServices.XamWidgetAttribute]
    [System.Runtime.CompilerServices.UwpWidgetAttribute]
    [System.Runtime.CompilerServices.WFWidgetAttribute]
	[System.ComponentModel.TypeConverter(typeof(EnumCollectionConverter<CalloutPlacementPositions, CalloutPlacementPositionsCollection>))]
    public class CalloutPlacementPositionsCollection : ObservableCollection<CalloutPlacementPositions>
	{
		#region Construction

		/// <summary>
		/// Constructs a new <see cref="CalloutPlacementPositionsCollection"/>.
		/// </summary>
		public CalloutPlacementPositionsCollection()
		{

		}

		#endregion Construction
	}
}
