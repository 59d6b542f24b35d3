/*
 * Draws a value layer's lines and overlay labels on three canvases stacked inside the root canvas,
 * reusing shapes through pools instead of creating them on each redraw. OnInit builds the line,
 * text and rectangle pools, and OnTemplateProvided attaches the three canvases to the current
 * RootCanvas. Each pool's create callback adds a new element to its canvas, and for overlays also
 * to a tracking list. Activate and deactivate only toggle Visibility, while destroy removes the
 * element. OnInit must run before the pools or lists are used, because they stay null until then.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.Primitives;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Automation.Peers;
using System.Security;
using System.Security.Permissions;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Value layer view.
	/// </summary>
	public class ValueLayerView : AnnotationLayerView
	{


		#region  Fields

		/// <summary>
		/// Holds the pooled line paths; layout rounding is off so shapes keep fractional positions
		/// instead of being snapped to whole pixels.
		/// </summary>
		System.Windows.Controls.Canvas _lineCanvas = 
			new System.Windows.Controls.Canvas() { UseLayoutRounding = false, };
		internal System.Windows.Controls.Canvas OverlayTextCanvas =
			new System.Windows.Controls.Canvas() { UseLayoutRounding = false, };

		internal System.Windows.Controls.Canvas OverlayRectCanvas =
			new System.Windows.Controls.Canvas() { UseLayoutRounding = false, };
		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ValueLayerView"/> class.
		/// </summary>
		/// <param name="model">The model.</param>
		public ValueLayerView(ValueLayer model)
			: base(model)
		{
			// Keeps the model typed as ValueLayer for this view's own use.
			this.Model = model;
		}

		#region Public methods

		#region Template methods

		/// <summary>
		/// Unwires all shapes from the view so they can be rewired when the template is provided.
		/// </summary>
		protected internal override void OnTemplateProvided()
		{
			base.OnTemplateProvided();
			// Each canvas is detached before being added so it can move to the RootCanvas supplied
			// by a newly applied template; a WPF element may have only one parent.
			if (_lineCanvas != null)
			{
				_lineCanvas.Detach();
			}
			// Add order sets the stacking: lines at the bottom, overlay rectangles above them,
			// overlay text on top.
			this.RootCanvas.Children.Add(_lineCanvas);

			if ( this.OverlayRectCanvas != null )
			{
				this.OverlayRectCanvas.Detach();
			}

			this.RootCanvas.Children.Add(this.OverlayRectCanvas);

			if (this.OverlayTextCanvas != null)
			{
				this.OverlayTextCanvas.Detach();
			}
			this.RootCanvas.Children.Add(this.OverlayTextCanvas);
		}

		#endregion

		#endregion

		#region Model

		/// <summary>
		/// Gets the value layer model.
		/// </summary>
		protected ValueLayer Model { get; set; }

		#endregion

		#endregion

		#region Public Methods

		/// <summary>
		/// Initializes the pools used while drawing.
		/// </summary>
		public override void OnInit()
		{
			base.OnInit();

			// The pool calls these callbacks to build, show, hide and discard line paths as it
			// needs them.
			this.LinePool = new Pool<System.Windows.Shapes.Path>()
			{
				Create = LineCreate,
				Activate = LineActivate,
				Disactivate = LineDisactivate,
				Destroy = LineDestroy
			};

			// Records every text block the pool creates, so ClearOverlayText can reach them all.
			this.OverlayTextList = new List<System.Windows.Controls.TextBlock>();

			this.OverlayTextPool = new Pool<System.Windows.Controls.TextBlock>()
			{
				Create = OverlayTextCreate,
				Activate = OverlayTextActivate,
				Disactivate = OverlayTextDisactivate,
				Destroy = this.OverlayTextDestroy,

			};

			this.OverlayRectList = new List<System.Windows.Shapes.Rectangle>();
			this.OverlayRectPool = new Pool<System.Windows.Shapes.Rectangle>()
			{
				Create = OverlayRectCreate,
				Activate = OverlayRectActivate,
				Disactivate = OverlayRectDisactivate,
				Destroy = OverlayRectDestroy,
			};

		}

		#endregion

		#region Internal Properties

		internal List<System.Windows.Controls.TextBlock> OverlayTextList { get; set; }

		internal Pool<System.Windows.Controls.TextBlock> OverlayTextPool { get; set; }

		internal List< System.Windows.Shapes.Rectangle> OverlayRectList { get; set; }			

		internal Pool< System.Windows.Shapes.Rectangle> OverlayRectPool { get; set; }

		/// <summary>
		/// Empties both overlay pools and their tracking lists, then resets each pool's Count to
		/// zero.
		/// </summary>
		internal void ClearOverlayText()
		{
			OverlayTextUtil.Clear( this.OverlayTextPool);
			OverlayTextUtil.Clear( this.OverlayTextList);

			this.OverlayRectPool.Clear();
			this.OverlayRectList.Clear();

			this.OverlayTextPool.Count = 0;
			this.OverlayRectPool.Count = 0;
		}

		#endregion

		#region Private Properties

		/// <summary>
		/// Gets or sets pool of line to use while drawing.
		/// </summary>
		protected internal Pool<System.Windows.Shapes.Path> LinePool { get; set; }

		#region Annotation methods

		/// <summary>
		/// The TranslateTransform lets callers position the block by changing its offsets; the new
		/// block is both parented to the text canvas and tracked in OverlayTextList.
		/// </summary>
		protected internal TextBlock OverlayTextCreate()
		{
			var textBlock = new TextBlock();

			textBlock.RenderTransform = new TranslateTransform();

			this.OverlayTextCanvas.Children.Add(textBlock);
			this.OverlayTextList.Add(textBlock);

			return textBlock;
		}

		/// <summary>
		/// Clears the data context, then removes the block from the canvas and from the tracking
		/// list, undoing what OverlayTextCreate did.
		/// </summary>
		protected internal void OverlayTextDestroy(System.Windows.Controls.TextBlock textBlock)
		{
			textBlock.DataContext = null;
			this.OverlayTextCanvas.Children.Remove(textBlock);
			if (this.OverlayTextList.Contains(textBlock))
				this.OverlayTextList.Remove(textBlock);
		}

		protected internal void OverlayTextActivate(
			System.Windows.Controls.TextBlock textBlock)
		{
			textBlock.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// Idle pooled blocks are collapsed rather than removed, so they stay in the canvas but
		/// take no layout space and are not drawn.
		/// </summary>
		protected internal void OverlayTextDisactivate(
			System.Windows.Controls.TextBlock textBlock)
		{
			textBlock.Visibility = Visibility.Collapsed;
		}
		/// <summary>
		/// Same pattern as OverlayTextCreate, but for rectangles on the rectangle canvas; the local
		/// is a Rectangle despite its name.
		/// </summary>
		protected internal System.Windows.Shapes.Rectangle OverlayRectCreate()
		{
			var textBlock = new System.Windows.Shapes.Rectangle();

			textBlock.RenderTransform = new TranslateTransform();
			this.OverlayRectCanvas.Children.Add(textBlock);
			this.OverlayRectList.Add(textBlock);

			return textBlock;
		}
		protected internal void OverlayRectDestroy(System.Windows.Shapes.Rectangle element)
		{
			element.DataContext = null;
			this.OverlayRectCanvas.Children.Remove(element);
			if (this.OverlayRectList.Contains(element))
				this.OverlayRectList.Remove(element);
		}
		protected internal void OverlayRectActivate(System.Windows.Shapes.Rectangle element)
		{
			element.Visibility = Visibility.Visible;
		}
		protected internal void OverlayRectDisactivate(
			System.Windows.Shapes.Rectangle element)
		{
			element.Visibility = Visibility.Collapsed;
		}

		#endregion

		/// <summary>
		/// Lines are not hit-testable, so they never catch mouse input meant for the chart; they
		/// are tracked only as children of _lineCanvas.
		/// </summary>
		private System.Windows.Shapes.Path LineCreate()
		{
			var line = new System.Windows.Shapes.Path();
			line.IsHitTestVisible = false;
			line.RenderTransform = new TranslateTransform();
			_lineCanvas.Children.Add(line);
			return line;
		}

		private void LineActivate(System.Windows.Shapes.Path line)
		{
			line.Visibility = Visibility.Visible;
		}

		private void LineDisactivate(System.Windows.Shapes.Path line)
		{
			line.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Removing the path from the canvas is the only cleanup, since lines are kept in no other
		/// list.
		/// </summary>
		private void LineDestroy(System.Windows.Shapes.Path line)
		{
			_lineCanvas.Children.Remove(line);
		}

		#endregion

		/// <summary>
		/// Ges tthe opacity shifted brush.
		/// </summary>
		public System.Windows.Media.Brush GetOpacityShiftedBrush(System.Windows.Media.Brush brush, double additionalOpacity)
		{
			// Alpha is scaled on the result of BrushUtil.Duplicate rather than on the brush passed
			// in; for example, alpha 200 with additionalOpacity 0.5 becomes (byte)100.
			System.Windows.Media.Brush newBrush = Synetors.BrushUtil.Duplicate(brush);

			System.Windows.Media.SolidColorBrush scb = newBrush as System.Windows.Media.SolidColorBrush;
			if (scb != null)
			{
				scb.Color = new System.Windows.Media.Color() { R = scb.Color.R, G = scb.Color.G, B = scb.Color.B, A = (byte)(scb.Color.A * additionalOpacity) };
				return newBrush;
			}
			else
			{
				// For a linear gradient, every stop's alpha is scaled the same way; any other
				// brush type is returned duplicated but unchanged.
				System.Windows.Media.LinearGradientBrush lgb = newBrush as System.Windows.Media.LinearGradientBrush;
				if (lgb != null)
				{
					foreach (System.Windows.Media.GradientStop gs in lgb.GradientStops)
					{
						gs.Color = new System.Windows.Media.Color() { R = gs.Color.R, G = gs.Color.G, B = gs.Color.B, A = (byte)(gs.Color.A * additionalOpacity) };
					}
					return newBrush;
				}
			}
			return newBrush;
		}

		#region Shape considerations

		/// <summary>
		/// Provides exports to visual exporters for visual subclasses.
		/// </summary>
		/// <param name="svd">SeriesVisualData passed as an object</param>
		protected internal override void ExportViewShapes(object svd)
		{
			base.ExportViewShapes(svd);

			// Only visible children are exported, so lines the pool has deactivated are skipped;
			// each exported path is tagged "crosshairLine" with the Main and Crosshair groups.
			for (int i = 0; i < _lineCanvas.Children.Count; i++)
			{
				if (_lineCanvas.Children[i].Visibility == System.Windows.Visibility.Visible)
				{
					base.Model.SeriesVisualDataManager.ExportPathData(svd, (System.Windows.Shapes.Path)_lineCanvas.Children[i], "crosshairLine", new string[] { "Main", "Crosshair" });
				}
			}
		}

		#endregion
	}
}
