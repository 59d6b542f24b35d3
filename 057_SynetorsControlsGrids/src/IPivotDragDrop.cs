/*
 * Declares the drag-and-drop contract for pivot items: five events, for drag start, enter, leave,
 * drop and end, each paired with a Raise method that takes the drag arguments and the dragged
 * data. Every Raise method except the one for drag start also takes the PivotPartType of the area
 * involved.
 */
using System;
using Synetors.DragDrop;
using Synetors.Controls.Grids.Primitives;
using System.Windows.Controls;
using System.Windows;
using Synetors.Olap;
using System.Windows.Threading;

namespace Synetors.Controls.Grids
{
    interface IPivotDragDrop
    {
        event EventHandler<PivotItemDragDropStartEventArgs> PivotItemDragStart;

        event EventHandler<PivotItemDragDropEventArgs> PivotItemDragEnter;

        event EventHandler<PivotItemDragDropEventArgs> PivotItemDragLeave;

        event EventHandler<PivotItemDragDropEventArgs> PivotItemDrop;

        event EventHandler<PivotItemDragDropEventArgs> PivotItemDragEnd;

        bool RaisePivotItemDragStart(DragDropEventArgs dragDropEventArgs, object data);

        void RaisePivotItemDragEnter(DragDropEventArgs dragDropEventArgs, PivotPartType pivotPartType, object data);

        void RaisePivotItemDragLeave(DragDropEventArgs dragDropEventArgs, PivotPartType pivotPartType, object data);

        /// <summary>
        /// The drop raiser also gets the insertion index and a nullable NeedChangeAction describing
        /// the collection change.
        /// </summary>
        void RaisePivotItemDrop(DragDropEventArgs dragDropEventArgs, PivotPartType pivotPartType, int index,
                                NeedChangeAction? changeAction, object data);

        void RaisePivotItemDragEnd(DragDropEventArgs dragDropEventArgs, PivotPartType pivotPartType, object data);

    }
}
