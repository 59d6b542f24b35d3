/*
 * Carries the context menu that is about to open, together with its menu data context, to
 * handlers. Both values are fixed at construction and exposed read-only.
 */
using System;
using Synetors.Controls.Menus;
using Synetors.Controls.Grids.Primitives;

namespace Synetors.Controls.Grids
{
    internal class SpreadsheetContextMenuOpeningEventArgs : EventArgs
    {
        private XamContextMenu _menu;
        private SpreadsheetMenuDataContext _menuInfo;

        internal SpreadsheetContextMenuOpeningEventArgs(XamContextMenu menu, SpreadsheetMenuDataContext menuInfo)
        {
            _menu = menu;
            _menuInfo = menuInfo;
        }

		public XamContextMenu ContextMenu
		{
			get { return _menu; }
		}

		public SpreadsheetMenuDataContext ContextMenuInfo
		{
			get { return _menuInfo; }
		}
    }
}
