using System.Windows;

namespace Synetors.Controls.Grids.Primitives
{
    #region SpreadsheetToolTipContext

    /// <summary>
    /// Represents the description of the <see cref="SpreadsheetTooltip"/> that should be displayed.
    /// </summary>
    /// <seealso cref="XamSpreadsheet.ShouldShowToolTip"/>
    /// <seealso cref="XamSpreadsheet.ToolTipContextRequested"/>
    /// <seealso cref="SpreadsheetToolTipType"/>
    public class SpreadsheetToolTipContext
    {
        #region Member Variables

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// Position is internal, and ToolTip and ToolTipType have internal setters, so outside code
        /// can create a context but cannot fill it in.
        /// </summary>
        public SpreadsheetToolTipContext()
        {
        }

        #endregion // Constructor

        #region Properties

        #region Internal
        
        #region Position

		/// <summary>
		/// Point at which the tooltip is to be shown. It is set and read only inside this assembly.
		/// </summary>
		internal Point Position { get; set; }

        #endregion // Position



        #endregion // Internal

        #region Public

        #region ToolTip

        /// <summary>
        /// Gets the content to display within the <see cref="SpreadsheetTooltip"/>.
        /// </summary>
        /// <seealso cref="SpreadsheetToolTipType"/>
        public object ToolTip { get; internal set; }

        #endregion // ToolTip

        #region ToolTipType

        /// <summary>
        /// Gets the <see cref="SpreadsheetToolTipType"/> of the context.
        /// </summary>
        public SpreadsheetToolTipType ToolTipType { get; internal set; }

        #endregion // ToolTipType

        #endregion // Public

        #endregion // Properties
    }

    #endregion // SpreadsheetToolTipContext
}
