using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Synetors.Windows.Internal
{
	/// <summary>
	/// Supports a watermark which alerts the user that they are using a trial version of the product and not a properly licensed version.
	/// </summary>

	internal class WatermarkAdorner 
		: AdornerEx
	{
		/// <summary>
		/// The only visual child; VisualChildrenCount and GetVisualChild both assume it exists.
		/// </summary>
		private TrialControl _trialControl;



		#region Construction/Init



		/// <summary>
		/// These are the same blocking rules as on TrialControl, except opacity is pinned to 1.0
		/// here, so the only fading comes from the inner .6.
		/// </summary>
		static WatermarkAdorner()
		{
			// Block output properties that could make the watermark not accessible

			UIElement.ClipProperty.OverrideMetadata(typeof(WatermarkAdorner), new FrameworkPropertyMetadata(null, CoerceNull));
			// NaN keeps the adorner sized by the adorner layer and not by a local value.
			FrameworkElement.HeightProperty.OverrideMetadata(typeof(WatermarkAdorner), new FrameworkPropertyMetadata(null, CoerceDimension));
			UIElement.OpacityProperty.OverrideMetadata(typeof(WatermarkAdorner), new FrameworkPropertyMetadata(null, CoerceOpactity));
			UIElement.OpacityMaskProperty.OverrideMetadata(typeof(WatermarkAdorner), new FrameworkPropertyMetadata(null, CoerceNull));
			FrameworkElement.LayoutTransformProperty.OverrideMetadata(typeof(WatermarkAdorner), new FrameworkPropertyMetadata(null, CoerceTransform));
			FrameworkElement.MinWidthProperty.OverrideMetadata(typeof(WatermarkAdorner), new FrameworkPropertyMetadata(null, CoerceMinDimension));
			FrameworkElement.MinHeightProperty.OverrideMetadata(typeof(WatermarkAdorner), new FrameworkPropertyMetadata(null, CoerceMinDimension));
			FrameworkElement.MaxWidthProperty.OverrideMetadata(typeof(WatermarkAdorner), new FrameworkPropertyMetadata(null, CoerceMaxDimension));
			FrameworkElement.MaxHeightProperty.OverrideMetadata(typeof(WatermarkAdorner), new FrameworkPropertyMetadata(null, CoerceMaxDimension));
			UIElement.RenderTransformProperty.OverrideMetadata(typeof(WatermarkAdorner), new FrameworkPropertyMetadata(null, CoerceTransform));
			UIElement.VisibilityProperty.OverrideMetadata(typeof(WatermarkAdorner), new FrameworkPropertyMetadata(null, CoerceVisibility));
			FrameworkElement.WidthProperty.OverrideMetadata(typeof(WatermarkAdorner), new FrameworkPropertyMetadata(null, CoerceDimension));
		}

		/// <summary>
		/// The child is added through AddVisualChild, with no logical parent, so it is reachable
		/// only through the visual overrides below.
		/// </summary>
		public WatermarkAdorner(FrameworkElement adornedElement)
			: base(adornedElement)
		{
			_trialControl = new TrialControl();
			this.AddVisualChild(_trialControl);
		}


		#endregion //Construction/Init

		#region Coerce Methods

		// Stops these properties from being set incorrectly
		private static object CoerceDimension(DependencyObject target, object value) { return double.NaN; }
		private static object CoerceMinDimension(DependencyObject target, object value) { return 0.0; }
		private static object CoerceMaxDimension(DependencyObject target, object value) { return double.PositiveInfinity; }
		private static object CoerceNull(DependencyObject target, object value) { return null; }

		private static object CoerceOpactity(DependencyObject target, object value) { return 1.0; }
		private static object CoerceTransform(DependencyObject target, object value) { return Transform.Identity; }
		private static object CoerceVisibility(DependencyObject target, object value) { return KnownBoxes.VisibilityVisibleBox; }

		#endregion //Coerce Methods

		#region Overrides

		#region ArrangeOverride

		// Override the ArrangeOverride to make it arrange itself in the bottom-right corner
		protected override Size ArrangeOverride(System.Windows.Size finalSize)
		{
			// This places the badge 17 units in from the bottom-right corner. For example, with an
			// 800x600 final size and a 400x32 desired size, the point is (383, 551). Math.Max
			// clamps the point to 0 when the area is too small, so the badge then starts at the
			// top-left and may overflow.
			var p = new Point(
				Math.Max(0, finalSize.Width - (_trialControl.DesiredSize.Width + 17)),
				Math.Max(0, finalSize.Height - (_trialControl.DesiredSize.Height + 17))
			);

			// The badge keeps its desired size whatever space is available, so it is never
			// squeezed.
			_trialControl.Arrange(new System.Windows.Rect(p, _trialControl.DesiredSize));

			return base.ArrangeOverride(finalSize);
		}

		#endregion //ArrangeOverride

		#region GetVisualChild

		// GetVisualChild is  needed for HitTest to work
		protected override Visual GetVisualChild(int index)
		{
			// The index is ignored because there is exactly one child.
			return _trialControl;
		}

		#endregion //GetVisualChild

		#region HitTestCore

		// HitTest to returns null because the watermark isn't meant to be hit testable
		protected override System.Windows.Media.GeometryHitTestResult HitTestCore(System.Windows.Media.GeometryHitTestParameters hitTestParameters)
		{
			// Returning null leaves the adorner out of hit-test results, so input reaches the
			// adorned element.
			return null;
		}

		// HitTest to returns null because the watermark isn't meant to be hit testable
		protected override System.Windows.Media.HitTestResult HitTestCore(System.Windows.Media.PointHitTestParameters hitTestParameters)
		{
			return null;
		}

		#endregion //HitTestCore

		#region MeasureOverride

		// Override the MeasureOverride to measure itself
		protected override Size MeasureOverride(System.Windows.Size constraint)
		{
			// The badge is measured with infinite space so its size depends only on its content
			// and not on the adorned element.
			_trialControl.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

			return base.MeasureOverride(constraint);
		}

		#endregion //MeasureOverride

        #region OnVisualParentChanged

        /// <summary>
        /// Called when the parent of this element is changed.
        /// </summary>
        /// <param name="oldParent">The previous parent</param>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);
            // If the adorner has been detached from its layer, it is added back to the same layer.
            if (this.VisualParent == null)
            {
                AdornerLayer dp = oldParent as AdornerLayer;
                if (dp != null)
                {
                    // The re-add is deferred because adding during the removal callback would
                    // change the layer's children while they are still being modified; Render
                    // priority runs it before the next frame is drawn.
                    dp.Dispatcher.BeginInvoke(new System.Action(delegate
                    {
                        dp.Add(this);
                    }), System.Windows.Threading.DispatcherPriority.Render, new object[0]);
                }
            }
        }
    

        #endregion //OnVisualParentChanged

        #region VisualChildrenCount
        
        /// <summary>
        /// This must stay in step with GetVisualChild, which always returns _trialControl.
        /// </summary>
        protected override int VisualChildrenCount { get { return 1; } }
		#endregion //VisualChildrenCount

		#endregion //Overrides
	}
}
