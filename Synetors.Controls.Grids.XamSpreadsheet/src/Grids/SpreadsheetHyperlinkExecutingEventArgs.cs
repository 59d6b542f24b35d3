using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Arguments provided for the HyperlinkExecutingEvent event.
    /// </summary>
    public class SpreadsheetHyperlinkExecutingEventArgs : CancellableEventArgs
    {
        /// <summary>
        /// WorkingDirectory is an auto-property with no default value, so it stays null unless a
        /// handler sets it.
        /// </summary>
        WorksheetHyperlink _hyperlink;
        internal SpreadsheetHyperlinkExecutingEventArgs(WorksheetHyperlink hyperlink)
        {
            _hyperlink = hyperlink;
        }

        /// <summary>
        /// Gets the <see cref="WorksheetHyperlink"/> being executed.
        /// </summary>
        public WorksheetHyperlink Hyperlink
        {
            get { return _hyperlink; }
        }

        /// <summary>
        /// Gets or sets the working directory.
        /// </summary>
        /// <value>The working directory.</value>
        public string WorkingDirectory { get; set; }
    }
}
