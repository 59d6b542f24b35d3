/*
 * A header drop area that, besides hosting field items, lets the user drag to resize the rows
 * header area through a ResizingFrame that calls back into its IResizable members. Assigning a
 * XamPivotGrid as PivotViewModel subscribes to the grid's property changes and creates the frame.
 * ResizeStarted records each row-panel column's share of the rows header area width; Resizing and
 * ResizeStoped then rescale every column by that share, clamped by ValidateColumnWidth, during the
 * drag in immediate mode and on stop otherwise. Header area and cell styles come from Settings
 * when it is not null.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Synetors;
using Synetors.Controls.Grids.Primitives;
using Synetors.Olap.Data;
using Synetors.Controls.Grids;
using Synetors.ComponentModel;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Linq;
using System.ComponentModel;

namespace Synetors.Controls.Grids.Primitives
{
    /// <summary>
    /// Represents panel for the PivotGrid Header controls.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class PivotGridFieldsDropAreaControl : FieldsDropAreaControl, IResizable
    {
        #region Members

        /// <summary>
        /// Floor used only when the grid has no ColumnResizingSettings and the scaled width is not
        /// positive.
        /// </summary>
        private const double MinResizedColumnWidth = 5;

        private XamPivotGrid _grid;
        private ResizingFrame _resizingFrame;
        private ResizingDirection _allowResizing;
        /// <summary>
        /// Maps each column to its fraction of RowsHeaderAreaWidth as captured in ResizeStarted.
        /// </summary>
        private Dictionary<PivotHeaderColumn, double> _columnPortion;

        #endregion //Members

        #region Constructor

        /// <summary>
        /// Creates a new instance of the PivotGridFieldsDropAreaControl.
        /// </summary>
        public PivotGridFieldsDropAreaControl()
        {
            _columnPortion = new Dictionary<PivotHeaderColumn, double>();

            this.Loaded += (s, e) =>
            {
                // The frame exists only after a grid has been assigned, so Load is forwarded only
                // then.
                if (_resizingFrame != null)
                {
                    _resizingFrame.Load();
                }
            };

            this.Unloaded += (sender, args) =>
            {
                if (_resizingFrame != null)
                {
                    _resizingFrame.Unload();
                }
            };
        }

        #endregion //Constructor

        #region Properties

        #region AllowResizing

        /// <summary>
        /// Gets/sets the direction in which the area can be resized.
        /// </summary>
        public ResizingDirection AllowResizing
        {
            get
            {
                return _allowResizing;
            }
            set
            {
                _allowResizing = value;
                // Before the frame exists, the value is applied later by RegisterResizingFrame.
                if (_resizingFrame != null)
                {
                    _resizingFrame.ResizingDirection = value;
                }
            }
        }

        #endregion //AllowResizing

        #region PivotViewModel

        internal override IPivotViewModel PivotViewModel
        {
            get
            {
                return base.PivotViewModel;
            }
            set
            {
                base.PivotViewModel = value;
                // Assigning the same grid again does nothing more; a view model that is not a
                // XamPivotGrid unsubscribes the old grid and leaves _grid null.
                if (_grid != value)
                {
                    if (_grid != null)
                    {
                        _grid.PropertyChanged -= Grid_PropertyChanged;
                    }

                    _grid = value as XamPivotGrid;

                    if (_grid != null)
                    {
                        _grid.PropertyChanged += Grid_PropertyChanged;
                        // A new frame is created for each newly assigned grid, replacing the
                        // previous one.
                        RegisterResizingFrame();
                    }
                }
            }
        }

        #endregion //PivotViewModel

        #region Grid

        internal XamPivotGrid Grid
        {
            get
            {
                return _grid;
            }
        }

        #endregion //Grid

        #endregion //Properties

        #region Event Handlers

        private void Grid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "GridPanel" && Grid.GridPanel != null)
            {
                // The frame exists here because it is created right after this handler is
                // subscribed; it is re-pointed at the data rows panel of the new grid panel.
                _resizingFrame.ResizingPanel = Grid.GridLayout.DataRowsPanel;
            }
        }

        #endregion //Event Handlers

        #region Overrides

        /// <summary>
        /// Called to prepare the container object for the specified item.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="item"></param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            // The base Settings returns null, so cell styles apply only where a subclass supplies
            // settings.
            if (Grid != null && Settings != null && Settings.HeaderCellStyle != null)
            {
                element.SetValue(FrameworkElement.StyleProperty, Settings.HeaderCellStyle);
            }
        }

        #endregion //Overrides

        #region Methods

        internal virtual void DropAreaSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Grid != null && Settings != null)
            {
                if (e.PropertyName == "HeaderAreaStyle")
                {
                    this.SetValue(FrameworkElement.StyleProperty, Settings.HeaderAreaStyle);
                    // The return means no other property is handled after HeaderAreaStyle.
                    return;
                }

                // Containers created later get the style through PrepareContainerForItemOverride,
                // so only existing children are restyled here.
                if (e.PropertyName == "HeaderCellStyle" && ItemsHost != null)
                {
                    foreach (UIElement child in ItemsHost.Children)
                    {
                        FrameworkElement element = child as FrameworkElement;
                        if (element != null)
                        {
                            element.Style = Settings.HeaderCellStyle;
                        }
                    }
                }
            }
        }

        private void RegisterResizingFrame()
        {
            _resizingFrame = new ResizingFrame(this)
            {
                ResizingPanel = Grid.GridLayout.DataRowsPanel,
                Settings = Grid.ColumnResizingSettings,
                ResizingDirection = AllowResizing
            };
        }

        private void ResizeColumns(double resizeValue)
        {
            double portion;
            foreach (PivotHeaderColumn column in Grid.GridLayout.PrivateColumnsForRowPanel)
            {
                // The flag is set on every column, including those without a recorded portion,
                // whose width is left unchanged.
                column.IsColumnWidthSetFrom = true;
                if (_columnPortion.TryGetValue(column, out portion))
                {
                    // A portion of 0.25 with resizeValue 400 gives a width of 100 before
                    // validation.
                    column.ColumnWidthInternal = ValidateColumnWidth(portion * resizeValue);
                }
            }
        }

        private double ValidateColumnWidth(double width)
        {
            if (Grid.ColumnResizingSettings != null)
            {
                // With settings present, MinColumnWidth is the floor for any width, including
                // negative ones.
                return Math.Max(Grid.ColumnResizingSettings.MinColumnWidth, width);
            }

            if (width > 0)
            {
                return width;
            }

            return MinResizedColumnWidth;
        }

        #endregion //Methods

        #region IResizable Members

        bool IResizable.DeterminateCursor(Point mousePosition)
        {
            return false;
        }

        bool IResizable.ResizingStarting()
        {
            return Grid.ColumnResizingSettings.AllowColumnResizing != PivotColumnResizingType.Disabled;
        }

        void IResizable.ResizeStarted()
        {
            if (Grid.ColumnResizingSettings.AllowColumnResizing == PivotColumnResizingType.Immediate)
            {
                // Marks the grid as resizing for the whole drag; ResizeStoped clears it.
                Grid.IsColumnResizing = true;
            }

            _columnPortion.Clear();

            foreach (PivotHeaderColumn column in Grid.GridLayout.PrivateColumnsForRowPanel)
            {
                // A 60-wide column in a 240-wide area gets 0.25; an area width of zero yields
                // infinite or NaN portions.
                double portion = column.ColumnWidthInternal / Grid.GridLayout.RowsHeaderAreaWidth;
                _columnPortion[column] = portion;
            }
        }

        void IResizable.ResizeStoped(double resizeValue, bool userCanceled)
        {
            if (Grid.ColumnResizingSettings.AllowColumnResizing == PivotColumnResizingType.Immediate)
            {
                Grid.IsColumnResizing = false;
            }

            // A cancelled drag reports the start width, which undoes the widths applied while
            // dragging in immediate mode; in deferred mode nothing was applied yet.
            if (!userCanceled || Grid.ColumnResizingSettings.AllowColumnResizing == PivotColumnResizingType.Immediate)
            {
                if ((Grid.MinEmptyRowsHeaderWidth < resizeValue && !Grid.AllowCompactLayout) || Grid.AllowCompactLayout)
                {
                    ResizeColumns(resizeValue);
                    Grid.InvalidateScrollPanel();
                }
            }
        }

        void IResizable.Resizing(double resizeValue)
        {
            if (Grid.ColumnResizingSettings.AllowColumnResizing == PivotColumnResizingType.Immediate)
            {
                // Same rule as on stop, applied on every drag step in immediate mode only.
                if ((Grid.MinEmptyRowsHeaderWidth < resizeValue && !Grid.AllowCompactLayout) || Grid.AllowCompactLayout)
                {
                    ResizeColumns(resizeValue);
                    Grid.InvalidateScrollPanel();
                }
            }
        }

        double IResizable.ResizingStartValue
        {
            get
            {
                // Horizontal resizing starts from the rows header area width; vertical from this
                // control's height, and 0 when no direction is allowed.
                if (AllowResizing == ResizingDirection.Right || AllowResizing == ResizingDirection.Left)
                {
                    return Grid.GridLayout.RowsHeaderAreaWidth;
                }

                if (AllowResizing == ResizingDirection.Top || AllowResizing == ResizingDirection.Bottom)
                {
                    return this.ActualHeight;
                }

                return 0;
            }
        }

        void IResizable.DoubleClick(double resizeValue)
        {
        }

        #endregion //IResizable Members
    }
}
