/*
 * Base for mouse operations over a pane. The pane supplies both its row and its column scroll
 * region, so the base class sees both directions for auto-scroll and for pane activation.
 */
namespace Synetors.Controls.Grids.Primitives
{
    internal abstract class SpreadsheetPaneMouseOperation : SpreadsheetMouseOperation<SpreadsheetPane>
    {
        #region Properties

        #region Public

        #region Overrides

        #region ColumnScrollRegion

        public override SpreadsheetColumnScrollRegion ColumnScrollRegion
        {
            get { return this.View.ColumnScrollRegion; }
        }

        #endregion // ColumnScrollRegion

        #region RowScrollRegion

        public override SpreadsheetRowScrollRegion RowScrollRegion
        {
            get { return this.View.RowScrollRegion; }
        }

        #endregion // RowScrollRegion

        #endregion // Overrides

        #endregion // Public

        #endregion // Properties
    }
}
