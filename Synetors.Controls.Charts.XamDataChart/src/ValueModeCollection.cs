using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// A collection of value layer value modes.
	/// </summary>
	[Serializable]
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[TypeConverter(typeof(EnumCollectionConverter<ValueLayerValueMode, ValueModeCollection>))]
	public class ValueModeCollection : ObservableCollection<ValueLayerValueMode>
	{
	}
}
