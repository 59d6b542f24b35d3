namespace Synetors.Controls.Charts.DataAdapters.Implementation
{
    using System.Linq;

    /// <summary>
    /// Provides data for the <see cref="DataSeriesAdapter.RemovingDuplicates"/> event.
    /// </summary>
    [System.Runtime.CompilerServices.WidgetAttribute]
    [System.Runtime.CompilerServices.TSIgnoreAttribute]
    [System.Runtime.CompilerServices.SwiftWidgetAttribute]
    [System.Runtime.CompilerServices.KotlinWidgetAttribute]
    [System.Runtime.CompilerServices.WpfIgnoreWidgetAttribute]
    internal class DataSeriesAdapterRemovingDuplicatesEventArgs
    {
        #region Properties

        #region RunContext

        /// <summary>
        /// Returns the <see cref="DataSeriesAdapterRunContext"/> representing the context in which the <see cref="DataSeriesAdapter"/> is executing.
        /// </summary>
        public DataSeriesAdapterRunContext RunContext { get; internal set; }

        #endregion // RunContext

        #region DataSourcePath

        /// <summary>
        /// Returns the data source path of <see cref="DataSeries"/> with a duplicate value.
        /// </summary>
        public string DataSourcePath { get; internal set; }

        #endregion // DataSourcePath
        
        #region DuplicatePath

        /// <summary>
        /// Returns the duplicated path of the <see cref="DataSeries"/> object.
        /// </summary>
        public string DuplicatePath { get; internal set; }

        #endregion // DuplicatePath

        #region MatchingSeries

        /// <summary>
        /// Returns the collection of all existing <see cref="DataSeries"/> that contains a matching dulicate value.  
        /// </summary>
        public DataSeries[] MatchingSeries { get; internal set; }

        #endregion MatchingSeries

        #region Handled

        /// <summary>
        /// Determines whether an event handler has handled this event.
        /// </summary>
        /// <remarks>
        /// Set this value to <c>true</c> to prevent a duplicated <see cref="DataSeries"/> object from being generated.
        /// Defaults to false.
        /// </remarks>
        public bool Handled { get; set; }

        #endregion // Handled

        #endregion // Properties

    }
}
