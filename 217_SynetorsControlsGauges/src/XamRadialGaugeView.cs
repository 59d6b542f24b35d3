/*
 * Builds and manages the WPF visuals a radial gauge draws into, and reads them back for export.
 * Five fixed paths and a hidden measuring TextBlock live for the whole view. Label, tickmark and
 * range shapes are created and removed on demand inside three child canvases. Nothing is on screen
 * until OnTemplateProvided finds a Canvas named RootCanvas and stacks all of these into it, and
 * Ready reports that state. ExportViewShapes later walks the same canvases and copies each shape
 * into a GaugeVisualData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Synetors.Controls.Gauges.VisualData;

namespace Synetors.Controls.Gauges
{
	/// <summary>
	/// A known view for the RadialGauge control.
	/// </summary>
	/// <exclude />
	public class XamRadialGaugeView
	{

		#region Fields

		private Path _needlePath = new Path();
		private Path _scalePath = new Path();
		private Path _backingPath = new Path();
		private Path _overlayPath = new Path();
		private Path _underlayPath = new Path();
		private TextBlock _hiddenText = new TextBlock() { IsHitTestVisible = false, Opacity = 0d };

		#endregion // Fields

		#region Constructor

		/// <summary>
		/// The three child canvases exist from construction but have no parent until a template
		/// provides RootCanvas; shapes created before that are kept but not shown.
		/// </summary>
		public XamRadialGaugeView(XamRadialGauge gauge)
			: base()
		{
			LabelCanvas = new Canvas();
			PathCanvas = new Canvas();
			RangeCanvas = new Canvas();
			Gauge = gauge;
		}

		#endregion

		#region Properties

		#region Gauge

		protected XamRadialGauge Gauge { get; set; }
		#endregion // Gauge

		internal Canvas RootCanvas { get; set; }

		private Canvas LabelCanvas { get; set; }

		private Canvas RangeCanvas { get; set; }

		private Canvas PathCanvas { get; set; }

		#endregion // Properties

		#region Methods

		#region OnAttachedToUI
		public void OnAttachedToUI()
		{

		}
		#endregion // OnAttachedToUI

		#region OnDetachedFromUI
		public void OnDetachedFromUI()
		{

		}
		#endregion // OnDetachedFromUI

		#region LabelActivate
		/// <summary>
		/// A collapsed element stays in its canvas but is not drawn and takes no layout space, so
		/// Activate and Deactivate let a label be reused without recreating it, while Destroy
		/// removes it.
		/// </summary>
		public void LabelActivate(TextBlock tb)
		{
			tb.Visibility = System.Windows.Visibility.Visible;
		}
		#endregion // LabelActivate

		#region LabelDeactivate
		public void LabelDeactivate(TextBlock tb)
		{
			tb.Visibility = System.Windows.Visibility.Collapsed;
		}
		#endregion // LabelDeactivate

		#region LabelDestroy
		public void LabelDestroy(TextBlock tb)
		{
			LabelCanvas.Children.Remove(tb);
		}
		#endregion // LabelDestroy

		#region LabelCreate
		public TextBlock LabelCreate()
		{
			TextBlock tb = new TextBlock();
			this.LabelCanvas.Children.Add(tb);
			return tb;
		}
		#endregion // LabelCreate

		#region PathActivate
		public void PathActivate(Path p)
		{
			p.Visibility = System.Windows.Visibility.Visible;
		}
		#endregion // PathActivate

		#region PathDeactivate
		public void PathDeactivate(Path p)
		{
			p.Visibility = System.Windows.Visibility.Collapsed;
		}
		#endregion // PathDeactivate

		#region PathDestroy
		public void PathDestroy(Path p)
		{
			PathCanvas.Children.Remove(p);
		}
		#endregion // PathDestroy

		#region PathCreate
		/// <summary>
		/// Paths created here go into PathCanvas, and ExportViewShapes treats every Path there as a
		/// tickmark.
		/// </summary>
		public Path PathCreate()
		{
			Path path = new Path();
			this.PathCanvas.Children.Add(path);
			return path;
		}
		#endregion // PathCreate

		#region RangePathActivate
		public void RangePathActivate(Path p)
		{
			p.Visibility = System.Windows.Visibility.Visible;
		}
		#endregion // RangePathActivate

		#region RangePathDeactivate
		public void RangePathDeactivate(Path p)
		{
			p.Visibility = System.Windows.Visibility.Collapsed;
		}
		#endregion // RangePathDeactivate

		#region RangePathDestroy
		public void RangePathDestroy(Path p)
		{
			this.RangeCanvas.Children.Remove(p);
		}
		#endregion // RangePathDestroy

		#region RangePathCreate
		/// <summary>
		/// Range paths live in RangeCanvas, which SetRangeRenderOrder and ExportViewShapes handle
		/// separately from PathCanvas.
		/// </summary>
		public Path RangePathCreate()
		{
			Path path = new Path();
			this.RangeCanvas.Children.Add(path);
			return path;
		}
		#endregion // RangePathCreate

		#region OnTemplateProvided
		/// <summary>
		/// The same element instances are reused when a template is applied again, and WPF allows
		/// one parent per element, so each one is passed to Detach before it is added to the new
		/// root.
		/// </summary>
		public virtual void OnTemplateProvided(Func<string, DependencyObject> getTemplateChild)
		{
			// A template without a RootCanvas leaves this null, so Ready returns false and nothing
			// is attached.
			RootCanvas = getTemplateChild("RootCanvas") as Canvas;
			if (RootCanvas != null)
			{
				Synetors.Extensions.Detach(_hiddenText);
				Synetors.Extensions.Detach(_backingPath);
				Synetors.Extensions.Detach(_scalePath);
				Synetors.Extensions.Detach(_underlayPath);
				Synetors.Extensions.Detach(RangeCanvas);
				Synetors.Extensions.Detach(_needlePath);
				Synetors.Extensions.Detach(_overlayPath);
				Synetors.Extensions.Detach(PathCanvas);
				Synetors.Extensions.Detach(LabelCanvas);

				// For children with equal ZIndex, add order is draw order: backing at the bottom,
				// then scale, ranges, PathCanvas shapes and labels, with underlay, needle and
				// overlay on top.
				RootCanvas.Children.Add(_hiddenText);
				RootCanvas.Children.Add(_backingPath);
				RootCanvas.Children.Add(_scalePath);
				RootCanvas.Children.Add(RangeCanvas);
				RootCanvas.Children.Add(PathCanvas);
				RootCanvas.Children.Add(LabelCanvas);
				RootCanvas.Children.Add(_underlayPath);
				RootCanvas.Children.Add(_needlePath);
				RootCanvas.Children.Add(_overlayPath);

				_needlePath.StrokeLineJoin = PenLineJoin.Round;
			}
		}
		#endregion // OnTemplateProvided

		#region Ready
		public bool Ready()
		{
			return RootCanvas != null;
		}
		#endregion // Ready

		#region GetNeedlePath
		public Path GetNeedlePath()
		{
			return _needlePath;
		}
		#endregion // GetNeedlePath

		#region GetScalePath
		public Path GetScalePath()
		{
			return _scalePath;
		}
		#endregion // GetScalePath

		#region GetLabelSize
		/// <summary>
		/// Returns the unconstrained desired size. A TextBlock with no parent is swapped for the
		/// hidden one with only its Text copied, so the size then follows the hidden block's font
		/// settings rather than tb's. InvalidateMeasure makes Measure recompute instead of keeping
		/// a cached size.
		/// </summary>
		public Size GetLabelSize(TextBlock tb)
		{
			if (tb.Parent == null)
			{
				_hiddenText.Text = tb.Text;
				tb = _hiddenText;
			}
			tb.InvalidateMeasure();
			tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
			return tb.DesiredSize;
		}
		#endregion // GetLabelSize

		#region OnInit
		public void OnInit()
		{
		}
		#endregion // OnInit

		#region ScheduleArrange
		public void ScheduleArrange()
		{
			// BeginInvoke only queues ArrangeGauge on the gauge's dispatcher and returns, so the
			// arrange runs later; each call queues another run.
			Gauge.Dispatcher.BeginInvoke(new Action(Gauge.ArrangeGauge));
		}
		#endregion // ScheduleArrange

		#region PositionLabel
		internal void PositionLabel(TextBlock tb, double x, double y)
		{
			Canvas.SetLeft(tb, x);
			Canvas.SetTop(tb, y);
		}
		#endregion // PositionLabel

		#region ArrangeComplete
		public void ArrangeComplete()
		{
		}
		#endregion // ArrangeComplete

		#region SetRangeRenderOrder
		/// <summary>
		/// ZIndex equals list position within RangeCanvas, so later ranges draw over earlier ones;
		/// three ranges get 0, 1 and 2.
		/// </summary>
		public void SetRangeRenderOrder(List<Path> ranges)
		{
			for (int i = 0; i < ranges.Count; i++)
			{
				Panel.SetZIndex(ranges[i], i);
			}
		}
		#endregion // SetRangeRenderOrder

		#region GetBackingPath
		public Path GetBackingPath()
		{
			return _backingPath;
		}
		#endregion // GetBackingPath

		#region GetUnderlayPath
		public Path GetUnderlayPath()
		{
			return _underlayPath;
		}
		#endregion // GetUnderlayPath

		#region GetOverlayPath
		public Path GetOverlayPath()
		{
			return _overlayPath;
		}
		#endregion // GetOverlayPath

		#region SetTextBrush
		internal void SetTextBrush(TextBlock tb, Brush brush)
		{
			if (brush != null)
			{
				tb.Foreground = brush;
				return;
			}
			// A null brush clears the local value rather than setting null, so a style or
			// inherited foreground applies again.
			tb.ClearValue(TextBlock.ForegroundProperty);
		}
		#endregion // SetTextBrush

		#region ExportViewShapes
		/// <summary>
		/// Requires gauge.Needle and its three lists to exist, and the needle's RenderTransform to
		/// be a TransformGroup whose first child is a RotateTransform; otherwise the casts throw.
		/// Only that rotation angle is copied to Needle.
		/// </summary>
		protected internal virtual void ExportViewShapes(GaugeVisualData gauge)
		{
			gauge.ScalePath = new PathVisualData("Scale", _scalePath);
			gauge.NeedlePath = new PathVisualData("Needle", _needlePath);
			double angle = ((RotateTransform)((TransformGroup)_needlePath.RenderTransform).Children[0]).Angle;
			gauge.Needle.Angle = angle;
			gauge.BackingPath = new PathVisualData("Backing", _backingPath);
			gauge.OverlayPath = new PathVisualData("Overlay", _overlayPath);
			gauge.UnderlayPath = new PathVisualData("Underlay", _underlayPath);

			foreach (TextBlock label in LabelCanvas.Children.OfType<TextBlock>())
			{
				if (label != _hiddenText)
				{
					FontInfo fontInfo = FontUtil.GetFontInfo(label, null);
					ScaleLabelVisualData labelData = new ScaleLabelVisualData();
					labelData.LabelValue = label.Text;
					// Positions are raw canvas coordinates, not yet relative to the viewport;
					// Canvas.GetLeft yields NaN for a label whose Left was never set.
					labelData.LabelPosition = new PointData(Canvas.GetLeft(label), Canvas.GetTop(label));
					labelData.LabelSize = SizeData.FromSize(GetLabelSize(label));
					labelData.Appearance = AppearanceHelper.FromTextElement(label, fontInfo);
					gauge.ScaleLabels.Add(labelData);
				}
			}

			// Every Path in the canvas is exported, collapsed ones included, since OfType filters
			// only by type.
			foreach (Path tickPath in PathCanvas.Children.OfType<Path>())
			{
				ScaleTickmarkVisualData tickData = new ScaleTickmarkVisualData();
				tickData.TickPath = new PathVisualData("tickmarks", tickPath);
				gauge.ScaleTickmarks.Add(tickData);
			}

			foreach (Path rangePath in RangeCanvas.Children.OfType<Path>())
			{
				RangeVisualData rangeData = new RangeVisualData();
				PathVisualData pathData = new PathVisualData("range", rangePath);
				rangeData.RangePath = pathData;
				gauge.Ranges.Add(rangeData);
			}
		}
		#endregion // ExportViewShapes

		#region OnBrushChanged
		internal void OnBrushChanged(string propertyName, object oldValue, object newValue)
		{
		}
		#endregion // OnBrushChanged

		#region OnRangeBrushesChanged
		internal void OnRangeBrushesChanged(BrushCollection brushCollection1, BrushCollection brushCollection2)
		{
		}
		#endregion // OnRangeBrushesChanged

		#region OnRangeOutlinesChanged
		internal void OnRangeOutlinesChanged(BrushCollection brushCollection1, BrushCollection brushCollection2)
		{
		}
		#endregion // OnRangeOutlinesChanged

		#region PixelScalingRatioChanged
		internal void PixelScalingRatioChanged()
		{
		}
		#endregion // PixelScalingRatioChanged

		#endregion // Methods

	}

}
