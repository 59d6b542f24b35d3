/*
 * Hosts one visual per pane shape inside a VisualContainer added to the layer panel.
 * MeasureOverride creates the container lazily and keeps visual slots in the same order as the
 * shape collection. It swaps existing visuals to follow reordered shapes, redraws each through
 * ExcelSpreadsheetShapeDrawingContext, and trims extra slots. ArrangeOverride sizes the container
 * and its clip in zoom-divided units; the container's render transform is the column region's
 * ZoomTransform. Scroll and shape-collection changes force a new measure and arrange, and
 * unloading removes the container from the panel.
 */
using System.Collections.Generic;
using Synetors.Collections;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Primitives;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Core
{
	// <exclude/>
	internal partial class SpreadsheetPaneShapeGenerator : LayerContentGenerator<SpreadsheetPane>
	{
		#region Member Variables

		private IPropertyChangeListener		_listener;
		/// <summary>
		/// Created on the first measure and removed from the panel in OnUnloaded.
		/// </summary>
		private VisualContainer				_visualContainer;
		/// <summary>
		/// Maps each shape to the visual drawn for it in the last measure; that visual's LastIndex
		/// records its slot in the container.
		/// </summary>
		private Dictionary<SpreadsheetShape, ShapeDrawingVisual>
			_shapeVisualTable;
		/// <summary>
		/// Clip on the container; its rect is reset to the layout rect on every arrange.
		/// </summary>
		private System.Windows.Media.RectangleGeometry	_clipGeometry;

		#endregion //Member Variables

		#region Event Handlers

		private static void OnSubObjectPropertyChanged(
			SpreadsheetPaneShapeGenerator panel, object sender, string property, object extraInfo )
		{
			panel.OnSubObjectPropertyChanged( sender, property, extraInfo );
		}

		/// <summary>
		/// Scroll offset changes only matter once some shape visual exists; any change in the shape
		/// collection itself always does.
		/// </summary>
		private void OnSubObjectPropertyChanged( object sender, string property, object extraInfo )
		{
			// The viewport may change as a part of filtering or unhiding so we need
			// to watch the scroll info and re-measure.
			//
			bool needsMeasure = false;

			if (sender is SpreadsheetScrollInfo && (string.IsNullOrEmpty(property) || property == "Offset"))
			{
				if (_shapeVisualTable.Count > 0)
					needsMeasure = true;
			}
			else if (extraInfo is System.Collections.Specialized.NotifyCollectionChangedEventArgs)
			{
				if (sender == this.Control.ShapesInternal)
					needsMeasure = true;
			}

			if (needsMeasure)
			{
				// Measure rebuilds and reorders visuals, arrange resizes the clip, and the panel
				// repaint shows the result.
				this.InvalidateMeasure();
				this.InvalidateArrange();

				if (null != this.Panel)
					this.Panel.InvalidateVisual();
			}
		}
		#endregion //Event Handlers

		#region Base class overrides

		// <exclude/>
		protected internal override System.Windows.Rect ArrangeOverride( System.Windows.Size finalSize )
		{
			var finalRect = new System.Windows.Rect( 0d, 0d, finalSize.Width, finalSize.Height );

			var layoutRect = finalRect;
			// With zoom 2 and a final size of 800x600, the container and clip are laid out at
			// 400x300.
			double factor = this.Control.ColumnScrollRegion.ZoomLevel;
			if (factor != 1)
			{
				layoutRect =
					new System.Windows.Rect(0, 0,
						finalSize.Width / factor,
						finalSize.Height / factor);

				// we don't need to adjust for the scrolloffset since we are allowing the 
				// transform for the container to handle it
			}

			_visualContainer.Arrange(layoutRect);
			
			// Keeps the clip equal to the container's layout area, so shape drawing outside it is
			// cut off.
			_clipGeometry.Rect = layoutRect;

			return finalRect;
		}

		// <exclude/>
		protected internal override System.Windows.Size MeasureOverride( System.Windows.Size availableSize )
		{
			// The first measure builds the container, gives it the zoom transform, adds it to the
			// panel and assigns the clip geometry.
			if (null == _visualContainer)
			{
				_visualContainer = new VisualContainer();

				_visualContainer.RenderTransform = this.Control.ColumnScrollRegion.ZoomTransform;

				this.Panel.Children.Add(_visualContainer);

				_visualContainer.Clip = _clipGeometry = new System.Windows.Media.RectangleGeometry();
			}

			VisualContainer.VisualCollection visualCollection = _visualContainer.Visuals;
			SpreadsheetPane sheetPane = this.Control;
			ObservableCollectionExtended<SpreadsheetShape> shapes = sheetPane.ShapesInternal;
			int shapeCount;

			// With no shapes, all visuals and map entries are dropped, but the container is still
			// measured.
			if (null == sheetPane || shapes.Count == 0)
			{
				visualCollection.Clear();
				_shapeVisualTable.Clear();
				_visualContainer.Measure(availableSize);
				return default(System.Windows.Size);
			}

			// initialize the visuals container
			shapeCount = shapes.Count;
			int visualCount = visualCollection.Count;

			// Pads with null slots so that every shape index has a slot to draw into.
			for (int i = visualCount; i < shapeCount; i++)
				visualCollection.Add(null);

			// When we re-measure and re-arrange we need to see if any of the visuals have shifted 
			// position in the shapes collection (e.g. when the z-order of the shapes changed).
			//
			if (_shapeVisualTable.Count > 0)
			{
				for (int i = 0; i < shapeCount; i++)
				{
					SpreadsheetShape shape = shapes[i];

					ShapeDrawingVisual oldVisual;

					// If a shape's visual sits in another slot, the two slots are swapped and both
					// LastIndex values are updated. For example, a shape moved from slot 3 to
					// index 1: the visual in slot 1 gets LastIndex 3, the slots swap, and the
					// moved visual gets LastIndex 1.
					if (_shapeVisualTable.TryGetValue(shape, out oldVisual) && oldVisual.LastIndex != i)
					{
						var visual = visualCollection[i] as ShapeDrawingVisual;
						if (null != visual)
							visual.LastIndex = oldVisual.LastIndex;

						visualCollection.Swap(oldVisual.LastIndex, i);
						oldVisual.LastIndex = i;
					}
				}

				// Emptied here and refilled by the draw loop below.
				_shapeVisualTable.Clear();
			}

			ExcelSpreadsheetShapeDrawingContext context = new ExcelSpreadsheetShapeDrawingContext(sheetPane);

			// then measure the items appropriately
			for (int i = 0; i < shapeCount; i++)
			{
				SpreadsheetShape shape = shapes[i];
				ShapeDrawingVisual childVisual = visualCollection[i] as ShapeDrawingVisual;

				// Draw may return the same visual, a new one, or null; only a changed result
				// replaces the slot.
				ShapeDrawingVisual renderedVisual = context.Draw(childVisual, shape, false);

				// the visual may not have changed
				if (renderedVisual != childVisual)
					visualCollection[i] = renderedVisual;

				if (null != renderedVisual)
				{
					renderedVisual.LastIndex = i;
					// Only non-null visuals are recorded, so a shape that draws nothing is absent
					// from the map at the next reorder.
					_shapeVisualTable[shape] = renderedVisual;
				}
			}

			// remove any trailing visual items
			int removeCount = visualCount - shapeCount;			
			if (removeCount > 0)
				visualCollection.RemoveRange(shapeCount, removeCount);

			_visualContainer.Measure(availableSize);
			// Reports zero desired size whatever the shapes measure.
			return default(System.Windows.Size);
		}

		// <exclude/>
		protected override void OnUnloaded()
		{
			// Only removes the container if a measure ever created it.
			if (null != _visualContainer)
			{
				this.Panel.Children.Remove( _visualContainer );
			}
		}
		#endregion // Base class overrides
	}
}
