using System;
using System.Collections.Generic;
using Synetors.Controls.DataSource;

namespace Synetors.Controls.Charts.DataAdapters.Implementation
{
    /// <summary>
    /// A cached provider together with the provider for highlighted data (if any) and the
    /// actions that undo its description syncs when it is released.
    /// </summary>
    internal class DataSeriesAdapterProviderInfo : DataSeriesAdapterCachedProvider
    {
        private List<Action> _toRelease = new List<Action>();

        public IDataSourceLocalDataProvider HighlightingProvider { get; set; }

        public List<Action> ToRelease
        {
            get { return _toRelease; }
        }
    }

    /// <summary>
    /// Candidate properties for a series: Names, Labels and PropertyTypes are parallel arrays.
    /// </summary>
    internal class DataSeriesAdapterPropertyInfo
    {
        public string[] Names { get; set; }

        public string[] Labels { get; set; }

        public DataSeriesPropertyType[] PropertyTypes { get; set; }
    }
}
