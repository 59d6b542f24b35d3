using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// A collection of marker types.
	/// </summary>
	[Serializable]
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[TypeConverter(typeof(EnumCollectionConverter<MarkerType, MarkerTypeCollection>))]
	public class MarkerTypeCollection : ObservableCollection<MarkerType>
	{
	}
}
