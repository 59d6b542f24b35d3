/*
 * Declares the callbacks a layer container uses to reach its host: bounds and size queries,
 * tooltip display, mouse-over checks, focus and cursor changes.
 */
#region Using directives

using System.Windows;

#endregion // Using directives
    
namespace Synetors.Controls.Grids.Core
{
    #region SpreadsheetLayerContainerBase

    internal interface ISpreadsheetLayerContainerOwner
    {
        Rect GetRelativeSpreadsheetControlBounds();
        Size GetLayerContainerSize();

        bool IsToolTipAllowed( );

        void ShowToolTip( SpreadsheetToolTipContext tooltip );
        void HideToolTip( );
        bool IsMouseOver( );

        void FocusControlIfNeeded();

        void OnCursorChanged( SpreadsheetCursor cursor );
    }

    #endregion // SpreadsheetLayerContainerBase
}
