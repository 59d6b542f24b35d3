namespace Synetors.Controls.Charts.DataAdapters.Implementation
{
    #region Members

    using System.Linq;

    #endregion

    /// <summary>
    /// Provides data for the <see cref="DataSeriesAdapter.BeforeRunComplete"/> event.
    /// </summary>
    [System.Runtime.CompilerServices.WidgetAttribute]
    [System.Runtime.CompilerServices.TSIgnoreAttribute]
    [System.Runtime.CompilerServices.SwiftWidgetAttribute]
    [System.Runtime.CompilerServices.KotlinWidgetAttribute]
    [System.Runtime.CompilerServices.WpfIgnoreWidgetAttribute]
    internal class DataSeriesAdapterRunEventArgs 
    {
        #region Properties

        #region RunContext

        /// <summary>
        /// Returns the <see cref="DataSeriesAdapterRunContext"/> representing the context in which the <see cref="DataSeriesAdapter"/> is executing.
        /// </summary>
        public DataSeriesAdapterRunContext RunContext { get; internal set; }

        #endregion // RunContext

        #region Handled

        /// <summary>
        /// Determines whether an event handler has handled this event.
        /// </summary>
        /// <remarks>
        /// Set this value to <c>true</c> to prevent any <see cref="DataSeries"/> from being generated.
        /// Defaults to <c>false</c>.
        /// </remarks>
        public bool Handled { get; set; }

        #endregion // Handled

        #endregion // Properties
    }
}
