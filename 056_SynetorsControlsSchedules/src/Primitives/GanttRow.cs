using System;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using Synetors.Controls.Primitives;
using Synetors.Controls.Grids;
using Synetors.Controls.Grids.Primitives;

namespace Synetors.Controls.Schedules.Primitives
{
    /// <summary>
    /// This a class that holds a representation of a row element in the area on the right hand side of XamGantt.
    /// <para class="note"><b>Note:</b> For more information please see the documentation for <see cref="s:ig_xamGanttView"/> object.</para>
    /// </summary>
    public class GanttRow : Synetors.PropertyChangeNotifierExtended
    {
        #region Member Variables

        private IProjectTask _task;
        private Boolean _isAlternate;
        private ItemPosition? _position;
        private Boolean _isActive, _isSelected, _isMouseOver;
        /// <summary>
        /// Held weakly so that this row does not keep a grid row alive after the grid has recycled
        /// or dropped it.
        /// </summary>
        private WeakReference _gridRow;

        #endregion // Member Variables

        #region Constructor

        internal GanttRow(IProjectTask task)
        {
            // Every row must represent a task, so Task is never null.
            CoreUtilities.ValidateNotNull(task);
            _task = task;
        }
        #endregion // Constructor

        /// <summary>
        /// Gets or sets whether this row is the active one.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            internal set
            {
                SetField(ref _isActive, value, "IsActive");
            }
        }

        /// <summary>
        /// Gets or sets whether this row should be displayed as an alternate row (i.e. whether it's a zebra stripe in a striped design)
        /// </summary>
        public bool IsAlternate
        {
            get { return _isAlternate; }
            internal set
            {
                SetField(ref _isAlternate, value, "IsAlternate");
            }
        }

        /// <summary>
        /// Gets or sets whether the mouse is over this row
        /// </summary>
        public bool IsMouseOver
        {
            get
            {
                return _isMouseOver;
            }
            internal set
            {
                SetField(ref _isMouseOver, value, "IsMouseOver");
            }
        }

        /// <summary>
        /// Gets or sets whether this row is selected
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;

            }
            internal set
            {
                SetField(ref _isSelected, value, "IsSelected");
            }
        }

        /// <summary>
        /// Gets an interface representation of the task data item that this row represents.
        /// </summary>
        public IProjectTask Task
        {
            get { return _task; }
        }


        internal RowBase GridRow
        {
            get
            {
                // Returns null once the grid row has been collected.
                return CoreUtilities.GetWeakReferenceTargetSafe(_gridRow) as RowBase;
            }
            set
            {
                if (value == null)
                {
                    _gridRow = null;
                    return;
                }
                _gridRow = new WeakReference(value);
            }
        }

        internal ItemPosition? Position
        {
            get { return _position; }
            set
            {
                // TaskDependencyLineGenerator listens for this notification and redraws the task's
                // lines when the row moves.
                this.SetField(ref _position, value, "Position");
            }
        }
    }
}
