using System;

using System.Windows.Automation.Peers;

namespace Synetors.Controls.Grids
{
    #region SpreadsheetHitTestResult class

    /// <summary>
    /// Represents the result of a hit-test within a <see cref="XamSpreadsheet"/>.
    /// </summary>
    /// <seealso cref="SpreadsheetCellHitTestResult"/>
    /// <seealso cref="SpreadsheetHeaderHitTestResult"/>
    public abstract class SpreadsheetHitTestResult
    {
        #region Constructor

        /// <summary>
        /// The internal constructor keeps subclasses inside this assembly, so the only results are
        /// the cell and header kinds defined here.
        /// </summary>
        internal SpreadsheetHitTestResult()
        {
        }

        #endregion // Constructor
    }

    #endregion // SpreadsheetHitTestResult class

    #region SpreadsheetCellHitTestResult class

    /// <summary>
    /// Represents the <see cref="SpreadsheetHitTestResult"/> when a cell is the result of the hit testing.
    /// </summary>
    /// <seealso cref="XamSpreadsheet.HitTest(Point)"/>
    public class SpreadsheetCellHitTestResult : SpreadsheetHitTestResult
    {
        #region Member Variables

        private readonly SpreadsheetCell _cell;

        private readonly SpreadsheetPane _pane;

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// A pane is required and checked. The cell is stored as given, without a null check.
        /// </summary>
        internal SpreadsheetCellHitTestResult( SpreadsheetCell cell, SpreadsheetPane pane )
        {
			Synetors.CoreUtilities.ValidateNotNull( pane, "pane" );
            _cell = cell;
            _pane = pane;
        }

        #endregion // Constructor

        #region Public Properties

        #region Cell

        /// <summary>
        /// Returns the cell that was hit.
        /// </summary>
        /// <seealso cref="Pane"/>
        public SpreadsheetCell Cell
        {
            get { return _cell; }
        }

        #endregion // Cell

        #region Pane

        /// <summary>
        /// Returns the <see cref="SpreadsheetPane"/> that contains the hit test result.
        /// </summary>
        /// <seealso cref="Cell"/>
        public SpreadsheetPane Pane { get { return _pane; } }

        #endregion // Pane

        #endregion // Public Properties
    }

    #endregion // SpreadsheetCellHitTestResult class

    #region SpreadsheetHeaderHitTestResult class

    /// <summary>
    /// Represents the <see cref="SpreadsheetHitTestResult"/> when a header is the result of the hit testing.
    /// </summary>
    /// <seealso cref="XamSpreadsheet.HitTest(Point)"/>
    public class SpreadsheetHeaderHitTestResult : SpreadsheetHitTestResult
    {
        #region Member Variables

        private readonly int _index;

        private readonly SpreadsheetScrollRegion _scrollRegion;

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// The region is required. Its runtime type tells whether the index is a row or a column.
        /// </summary>
        internal SpreadsheetHeaderHitTestResult( int index, SpreadsheetScrollRegion scrollRegion )
        {
			Synetors.CoreUtilities.ValidateNotNull( scrollRegion, "scrollRegion" );
            _index = index;
            _scrollRegion = scrollRegion;
        }

        #endregion // Constructor

        #region Public Properties

        #region Index

        /// <summary>
        /// Returns the index of the row or column.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The type of row or column can be determined by the type of the <see cref="ScrollRegion"/>
        /// property which is a <see cref="SpreadsheetColumnScrollRegion"/> or <see cref="SpreadsheetRowScrollRegion"/>.
        /// </para>
        /// </remarks>
        public int Index { get { return _index; } }

        #endregion // Index

        #region ScrollRegion

        /// <summary>
        /// Returns the scroll region of the <see cref="SpreadsheetPane"/>.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The type of scroll region can be determined by its type which is a <see cref="SpreadsheetColumnScrollRegion"/> or <see cref="SpreadsheetRowScrollRegion"/>.
        /// </para>
        /// </remarks>
        public SpreadsheetScrollRegion ScrollRegion { get { return _scrollRegion; } }

        #endregion // ScrollRegion

        #endregion // Public Properties
    }

    #endregion // SpreadsheetHeaderHitTestResult class
}
