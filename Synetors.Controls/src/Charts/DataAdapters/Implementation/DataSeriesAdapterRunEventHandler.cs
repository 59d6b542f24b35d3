/*
 * Declares an internal handler signature taking a sender and DataSeriesAdapterRunEventArgs.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.DataAdapters.Implementation
{
	[Widget, WpfIgnoreWidget()]
	internal delegate void DataSeriesAdapterRunEventHandler(object sender, DataSeriesAdapterRunEventArgs args);
}
