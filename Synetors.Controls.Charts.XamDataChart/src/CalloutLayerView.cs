/*
 * Supplies the callout layer's default brushes and manages the CalloutView elements that draw its
 * callouts on the layer's RootCanvas. OnInit builds a hash pool keyed by CalloutAnnotationWrapper,
 * whose callbacks add a view to the canvas, show it, collapse it or remove it. ExportViewShapes
 * exports each view the pool lists as active. A transparent measuring view is kept on the canvas
 * so GetSizeForContent can size callout content before a real view is placed, and
 * OnTemplateProvided re-adds it, so RootCanvas must exist by then.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Synetors.Controls.Charts {
	public class CalloutLayerView : AnnotationLayerView
	{
		protected CalloutLayer CalloutModel { get; set; }
		public CalloutLayerView(CalloutLayer model) : base(model)
		{
			CalloutModel = model;
		}

		internal void NotifyDirty()
		{
		}

		/// <summary>
		/// Fill priority: the item color when UseItemColorForFill is set, else the series brush,
		/// else the layer model's own brush; the first two are brightened by 0.1.
		/// </summary>
		internal Brush GetDefaultCalloutBackground(Series s, Brush itemColor)
		{
			if ( itemColor != null && CalloutModel.UseItemColorForFill )
			{
				return GetBrightenedBrush(itemColor, 0.1);
			}
			else if (s != null)
			{
				return GetBrightenedBrush(s.ActualBrush, 0.1);
			}
			else
			{
				return Model.ActualBrush;
			}
		}
		internal Brush GetDefaultCalloutLightTextColor()
		{
			return new SolidColorBrush(Colors.White);
		}

		internal Brush GetDefaultCalloutDarkTextColor()
		{
			return new SolidColorBrush(Colors.Black);
		}

		/// <summary>
		/// Outline priority: the item color when UseItemColorForOutline is set, then the series'
		/// cached brush lightened when UseSeriesColorForOutline is set, then the series outline
		/// brightened, and plain white when no series is given and the item branch does not apply.
		/// </summary>
		internal Brush GetDefaultCalloutOutline(Series s, Brush itemColor)
		{
			if (itemColor != null && CalloutModel.UseItemColorForOutline)
			{
				return GetBrightenedBrush(itemColor, 0.1);
			}
			else if (CalloutModel.UseSeriesColorForOutline && s != null)
			{
				return GetLightenedBrush(s.CachedActualBrush); 
			}
			else if (s != null)
			{
				return GetBrightenedBrush(s.ActualOutline, 0.1);
			}
			else
			{
				return new SolidColorBrush(Colors.White);
			}

		}

		/// <summary>
		/// The leader follows the outline's item-color flag rather than a flag of its own, and
		/// otherwise falls back like the background: the series fill, then the layer brush.
		/// </summary>
		internal Brush GetDefaultCalloutLeaderBrush(Series s, Brush itemColor)
		{
			if (itemColor != null && CalloutModel.UseItemColorForOutline)
			{
				return GetBrightenedBrush(itemColor, 0.1);
			}
			else if (s != null)
			{
				return GetBrightenedBrush(s.ActualBrush, 0.1);
			}
			else
			{
				return Model.ActualBrush;
			}
		}

		// allows inheritors to take action on Init
		public override void OnInit()
		{
			base.OnInit();

			// Deactivated views are only collapsed, so they stay in RootCanvas.Children until the
			// pool's Destroy callback removes them.
			CalloutPool = new Synetors.HashPool<CalloutAnnotationWrapper, CalloutView>
			{
                Create = CalloutCreate,
                Activate = CalloutActivate, 
                Disactivate = CalloutDisactivate, 
                Destroy = CalloutDestroy
			};
		}

		private CalloutView CalloutCreate()
		{
			CalloutView result = new CalloutView();
			result.RenderTransform = new TranslateTransform();
			RootCanvas.Children.Add(result);
			
			return result;
		}

		private void CalloutActivate(CalloutView Callout)
		{
			Callout.Visibility = Visibility.Visible;
		}

		private void CalloutDisactivate(CalloutView Callout)
		{
			Callout.Visibility= Visibility.Collapsed;
		}

		private void CalloutDestroy(CalloutView Callout)
		{
			RootCanvas.Children.Remove(Callout);
		}

		/// <summary>
		/// Measuring view shared by every GetSizeForContent call; it is kept on the canvas but
		/// never shown.
		/// </summary>
		private CalloutView _testView = new CalloutView();
		// allows inheritors to take action on OnTemplateProvided
		protected internal override void OnTemplateProvided()
		{
			System.Windows.Controls.Canvas root = this.RootCanvas;

			// Removed first because a repeated template call would otherwise add an element that
			// already has this canvas as its parent, which WPF rejects.
			if ( root != null && root.Children.Contains( _testView ) )
				root.Children.Remove( _testView );

			base.OnTemplateProvided();

			// Zero opacity hides it while still letting it take part in layout and measurement.
			_testView.Opacity = 0.0;
			RootCanvas.Children.Add(_testView);
		}

		public Brush GetLightenedBrush(Brush brush)
		{
			return Synetors.BrushUtil.GetLightened(brush, 0.1);
		}

		internal Synetors.HashPool<CalloutAnnotationWrapper, CalloutView> CalloutPool { get; set; }


		// allows the view to export its view shapes to a svd container.
		protected internal override void ExportViewShapes(object svd)
		{
			base.ExportViewShapes(svd);

			// Only keys the pool reports as active are exported, so collapsed pooled views are
			// left out.
			foreach (CalloutAnnotationWrapper wrapper in CalloutPool.ActiveKeys)
			{
				CalloutView view = CalloutPool[wrapper];

				view.Export(this.CalloutModel, this.CalloutModel.FontInfo, svd);
			}

		}

		public Size GetSizeForContent(object content, Thickness calloutPadding, CalloutBadgeInfo info)
		{
			// Badge settings are copied only for a visible badge; otherwise every badge field is
			// zeroed so values left by an earlier query cannot enlarge this size. Content is
			// cleared afterward so the measuring view does not keep the last text.
			_testView.Content = content;
			_testView.CalloutPadding = calloutPadding;
			if (info != null && info.BadgeVisible)
			{
				_testView.BadgeGap = info.BadgeGap;
				_testView.BadgeHeight = info.BadgeHeight;
				_testView.BadgeWidth = info.BadgeWidth;
				_testView.BadgeVisible = info.BadgeVisible;
				_testView.BadgeThickness = info.BadgeThickness;
				_testView.BadgeImagePath = info.BadgeImage;
			}
			else
			{
				_testView.BadgeGap = 0;
				_testView.BadgeHeight = 0;
				_testView.BadgeWidth = 0;
				_testView.BadgeThickness = 0;
				_testView.BadgeImagePath = null;
				_testView.BadgeVisible = false;
			}
			Size result = _testView.GetSize();
			_testView.Content = null;
			return result;
		}

		internal void SetCalloutPosition(CalloutView callout, double x, double y)
		{
			// Sets the canvas position and also records it on the view through PositionUpdated.
			Canvas.SetTop(callout, y);
			Canvas.SetLeft(callout, x);
			callout.PositionUpdated(x, y);
		}

		internal void UpdateContext(CalloutView callout, CalloutAnnotationWrapper wrapper, object v)
		{
			callout.SetContext(Model, wrapper, v);
		}
	}
}
