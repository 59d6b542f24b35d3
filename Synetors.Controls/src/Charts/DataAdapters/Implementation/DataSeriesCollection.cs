using System.Collections.ObjectModel;
using Synetors.Controls.Charts.DataAdapters.Rules;
using Synetors.Collections;
using Synetors.Controls;

namespace Synetors.Controls.Charts.DataAdapters.Implementation
{
    /// <summary>
    /// An observable collection of type <see cref="DataSeries"/>
    /// </summary>
    [System.Runtime.CompilerServices.XamWidgetAttribute]
    [System.Runtime.CompilerServices.UwpWidgetAttribute]
    [System.Runtime.CompilerServices.JsonAPIIgnoreAttribute]
    internal class DataSeriesCollection : ObservableCollection<DataSeries>
    {
    }
}
