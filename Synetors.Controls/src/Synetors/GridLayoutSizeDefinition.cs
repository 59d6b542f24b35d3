/*
 * Defines the sizing data for a grid-style layout: a definition pairs a size type with a numeric
 * value, and a collection of such definitions signals before it is emptied. Two internal records
 * hold layout results: one keeps the overall size with per-column and per-row sizes and offsets,
 * the other keeps row and column counts, expanding flags, and fixed and star totals for each axis.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace Synetors
{
    internal class GridLayoutSizeInfo
    {
        public Size Size { get; set; }
        public double[] ColumnWidths { get; set; }
        public double[] RowHeights { get; set; }
        public double[] RowTops { get; set; }
        public double[] ColLefts { get; set; }
    }

    internal class GridLayoutLayoutInfo
    {
        public int RowCount { get; set; }
        public int ColCount { get; set; }

        public bool IsExpandingWidth { get; set; }
        public bool IsExpandingHeight { get; set; }

        public double FixedHeight { get; set; }
        public double TotalStarHeight { get; set; }


        public double FixedWidth { get; set; }
        public double TotalStarWidth { get; set; }
    }

    [System.Runtime.CompilerServices.Widget]
    public class GridLayoutSizeDefinition
    {
        public GridLayoutSizeType SizeType { get; set; }
        public double Value { get; set; }

        /// <summary>
        /// Leaves SizeType at its enum default and Value at 0, so callers using this constructor
        /// must set both properties.
        /// </summary>
        public GridLayoutSizeDefinition()
        {

        }

        public GridLayoutSizeDefinition(GridLayoutSizeType type, double value)
        {
            SizeType = type;
            Value = value;
        }
    }

    [System.Runtime.CompilerServices.JAVAWidget]
    [System.Runtime.CompilerServices.HybridJavaWidget]
    [System.Runtime.CompilerServices.TSWidget]
    [System.Runtime.CompilerServices.WFWidget]
    [System.Runtime.CompilerServices.DartWidget]
    [System.Runtime.CompilerServices.SwiftWidget]
    [System.Runtime.CompilerServices.KotlinWidget]
    public class SizeDefinitionCollection : ObservableCollection<GridLayoutSizeDefinition>
    {
        /// <summary>
        /// Raised from ClearItems while the items are still present; a plain Reset notification
        /// from ObservableCollection carries no old items.
        /// </summary>
        public event EventHandler<EventArgs> CollectionResetting;

        /// <summary>
        /// Runs for Clear(). Handlers fire before base.ClearItems, so they can still enumerate the
        /// definitions about to be dropped.
        /// </summary>
        protected override void ClearItems()
        {
            if (this.CollectionResetting != null)
                this.CollectionResetting(this, null);

            base.ClearItems();
        }
    }
}
