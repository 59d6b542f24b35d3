/*
 * Declares an internal handler signature taking a sender and
 * DataSeriesAdapterRemovingDuplicatesEventArgs.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.DataAdapters.Implementation
{
	[Widget, WpfIgnoreWidget()]
	internal delegate void DataSeriesAdapterRemovingDuplicatesEventHandler(object sender, DataSeriesAdapterRemovingDuplicatesEventArgs args);
}
