/*
 * Draws a bar series as rectangles taken from a Pool, each placed with a translate transform. The
 * pool callbacks manage each column's life: Create gives it a DataContext that points at the
 * series, Activate puts it on RootCanvas, Disactivate clears its item and removes it, and Destroy
 * clears its local drawing values. The constructor replaces the inherited trend line manager with
 * a BarTrendLineManager, and the view supplies a BarBucketCalculator. Export writes the active
 * columns sorted from top to bottom.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Synetors.Controls.Charts
{
	internal class BarSeriesView : AnchoredCategorySeriesView
    {
		#region Constructor

		/// <summary>
		/// Initializes an new instance of the <see cref="BarSeriesView"/> class.
		/// </summary>
        public BarSeriesView(BarSeries model): base(model)
        {
			this.BarModel = model;

			this.Columns = new Pool<System.Windows.Shapes.Rectangle>()
			{
				Create = ColumnCreate,
				Activate = ColumnActivate,
				Disactivate = ColumnDisactivate,
				Destroy = ColumnDestroy
			};

			// This replaces the CategoryTrendLineManager set by the base constructor. Because the
			// field is not null, the getter's lazy factory path is not taken.
			this.TrendLineManager = new BarTrendLineManager();
        }

		protected internal BarSeries BarModel { get; set; }				


		#endregion // Constructor

		#region Overrides

		#region OnTemplateProvided
		/// <summary>
		/// Called when [template provided].
		/// </summary>
		protected internal override void OnTemplateProvided()
		{
			base.OnTemplateProvided();
			this.Model.RenderSeries(false);
		} 
		#endregion //OnTemplateProvided

		#endregion // Overrides

		#region Column creation & rendering

		internal System.Windows.Shapes.Rectangle ColumnCreate()
		{
			// Each column gets its own DataContext. Its Item is filled elsewhere and set back to
			// null in ColumnDisactivate.
			return new System.Windows.Shapes.Rectangle()
			{
				DataContext = new DataContext
				{
					Series = this.Model
				}
			};
		}

		internal void ColumnActivate(System.Windows.Shapes.Rectangle column)
		{
			// let's be sure the column is dettached from the canvas
			column.Detach();

			// Activation depends on RootCanvas being available. The earlier Detach keeps Add from
			// throwing if the rectangle still has a parent.
			this.RootCanvas.Children.Add(column);
		}

		internal void ColumnDisactivate(System.Windows.Shapes.Rectangle column)
		{
			var dataContext = column.DataContext as DataContext;

			// remove dataitem from column
			dataContext.Item = null;

			// The column is removed only when its parent is a Panel. A column with no parent is
			// left alone.
			if (column.Parent is Panel)
			{
				this.RootCanvas.Children.Remove(column);
			}
		}

		internal void ColumnDestroy(System.Windows.Shapes.Rectangle column)
		{
			// clear values
			column.ClearValue(System.Windows.Shapes.Rectangle.FillProperty);
			// Clearing the local values lets a column that is reused later pick up style or
			// default values instead of stale brushes.
			column.ClearValue(System.Windows.Shapes.Rectangle.StrokeProperty);
			column.ClearValue(System.Windows.Shapes.Rectangle.StrokeThicknessProperty);
			column.ClearValue(System.Windows.Shapes.Rectangle.StrokeDashCapProperty);
			column.ClearValue(System.Windows.Shapes.Rectangle.RadiusXProperty);
			column.ClearValue(System.Windows.Shapes.Rectangle.RadiusYProperty);
		}

		internal void SetColumnPosition(System.Windows.Shapes.Rectangle column, double x, double y)
		{
			// A new transform is created on each call. ExportViewShapes reads its Y value to order
			// the columns.
			column.RenderTransform = new TranslateTransform() { X = x, Y = y };
		}

		#endregion Column creation & rendering

		#region Public Methods


		internal Pool<System.Windows.Shapes.Rectangle> Columns 
		{ 
			get; 
			private set; 
		}

		internal override CategoryBucketCalculator CreateBucketCalculator()
		{
			return new BarBucketCalculator(this);
		}

		#endregion

		#region IExportableModelView Members

		protected internal override void ExportViewShapes(object svd)
		{
			base.ExportViewShapes(svd);
			int i = 0;
			// The active columns are copied into a list so they can be sorted without touching the
			// pool.
			List<Rectangle> rects = new List<Rectangle>();
			foreach (Rectangle rect in this.Columns.Active)
			{
				rects.Add(rect);
			}

			// Columns are sorted by Y in ascending order. For example, a column at Y 40 comes
			// before one at Y 120, so column0 is the topmost. Columns without a TranslateTransform
			// compare as equal.
			rects.Sort(delegate(Rectangle c1, Rectangle c2)
			{
				TranslateTransform c1t = c1.RenderTransform as TranslateTransform;
				TranslateTransform c2t = c2.RenderTransform as TranslateTransform;
				if (c1t == null || c2t == null)
					return 0;
				if (c1t.Y < c2t.Y)
					return -1;
				if (c1t.Y > c2t.Y)
					return 1;
				return 0;
			});

			foreach (Rectangle column in rects)
			{
				// The counter i gives each column a unique name: column0, column1, and so on.
				this.Model.SeriesVisualDataManager.ExportRectangleData(svd, column, "column" + i, "Main", "Fill");
				i++;
			}
		}

		#endregion
	}
}
