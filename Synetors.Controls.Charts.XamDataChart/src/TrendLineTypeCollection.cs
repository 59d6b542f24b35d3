using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// A collection of trend line types.
	/// </summary>
	[Serializable]
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[TypeConverter(typeof(EnumCollectionConverter<TrendLineType, TrendLineTypeCollection>))]
	public class TrendLineTypeCollection : ObservableCollection<TrendLineType>
	{
	}
}
