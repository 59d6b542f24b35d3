using Synetors.Controls.Charts.DataAdapters.Rules;
using Synetors.Collections;
using System.Collections.ObjectModel;

namespace Synetors.Controls.Charts.DataAdapters.Implementation
{
    /// <summary>
    /// Represents a collection of DataSeriesAdapterRules
    /// </summary>
    internal class  DataSeriesAdapterRuleCollection : ObservableCollection<IDataSeriesAdapterRule>
    {
    }
}
