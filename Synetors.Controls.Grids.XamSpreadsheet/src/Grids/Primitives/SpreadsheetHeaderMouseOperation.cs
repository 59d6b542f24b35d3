/*
 * Base for mouse operations on a row or column header, where the view is the header's scroll
 * region itself. The region is exposed through whichever of ColumnScrollRegion or RowScrollRegion
 * matches its type. The other returns null, and the base class then stops auto-scroll in that
 * direction.
 */
using Synetors.Collections;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids.Primitives
{
    internal abstract class SpreadsheetHeaderMouseOperation : SpreadsheetMouseOperation<SpreadsheetScrollRegion>
    {
        #region Properties

        #region Public

        #region Overrides

        #region ColumnScrollRegion

        public override SpreadsheetColumnScrollRegion ColumnScrollRegion
        {
            get { return this.View as SpreadsheetColumnScrollRegion; }
        }

        #endregion // ColumnScrollRegion

        #region RowScrollRegion

        public override SpreadsheetRowScrollRegion RowScrollRegion
        {
            get { return this.View as SpreadsheetRowScrollRegion; }
        }

        #endregion // RowScrollRegion

        #endregion // Overrides

        #endregion // Public

        #region Protected

        #region IsRowHeader

        protected bool IsRowHeader { get { return this.View is SpreadsheetRowScrollRegion; } }

        #endregion // IsRowHeader

        #endregion // Protected

        #endregion // Properties
    }
}
