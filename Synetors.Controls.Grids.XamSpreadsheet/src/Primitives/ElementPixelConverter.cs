/*
 * Tracks how far an element sits from a device pixel boundary within its root visual and reports
 * changes through a callback. The constructor hooks the element's LayoutUpdated event, so Verify
 * runs after each layout pass until Dispose unhooks it. Verify computes the device pixel factor
 * once. It then stores the per-axis snap adjustment of the element's offset in LastWindowOffset
 * and calls the callback only when that adjustment differs from the stored one.
 */
using System;
using Synetors.Controls.Primitives;
using Ig = Synetors;
using System.Windows;
using System.Windows.Media;
using Synetors.Windows;

namespace Synetors.Controls.Primitives
{
	#region ElementPixelConverter Class

    internal class ElementPixelConverter : PixelConverter, IDisposable
	{
		#region Member Variables

		private System.Windows.UIElement _element;
		/// <summary>
		/// Holds the X and Y snap adjustments, not the raw offset. It starts at (0,0), so an
		/// already aligned element does not trigger the callback on the first pass.
		/// </summary>
		internal Point LastWindowOffset;
		private Action _onOffsetChanged;

		private bool _initializedDpi;

		#endregion //Member Variables

		#region Constructor

        internal ElementPixelConverter( UIElement elementForOffset, Action onOffsetChanged )
		{
            Ig.CoreUtilities.ValidateNotNull( elementForOffset );
            Ig.CoreUtilities.ValidateNotNull( onOffsetChanged );

			_onOffsetChanged = onOffsetChanged;

			_element = elementForOffset;

            _element.LayoutUpdated += new EventHandler( OnElementLayoutUpdated );
		}

		#endregion Constructor

		#region Methods

		#region Private

		private Point GetWindowOffset()
		{
			UIElement root = PresentationUtilities.GetRootVisual( _element ) as UIElement;
			if ( root != null )
			{
                GeneralTransform transform = _element.TransformToAncestor( root );
				return transform.Transform(new Point(0, 0));
			}

			// With no root visual, the offset is taken as the origin.
			return new Point(0, 0);
		}

		#region OnElementLayoutUpdated

		private void OnElementLayoutUpdated( object sender, EventArgs e )
		{
            this.Verify();
		}

		#endregion OnElementLayoutUpdated

		#endregion //Private

		#region Internal

		internal bool IsInitialized{ get { return _initializedDpi; } }

		#endregion Internal

		#region Public

		#region Dispose

		public void Dispose()
		{
            _element.LayoutUpdated -= new EventHandler( OnElementLayoutUpdated );
		}

		#endregion Dispose

        #region Verify

        public void Verify()
        {
            if ( false == _initializedDpi )
            {
                _initializedDpi = true;

                var matrix = Utilities.GetDeviceMatrix( true, _element );
                // Example: an M11 of 1.5 gives a factor of about 0.667.
                var factor = 1 / matrix.M11;

                this.LogicalToDevicePixelFactor = factor;
            }

            var offset = this.GetWindowOffset();
            offset = new Point( this.CalculateDpiOffsetAdjustment( offset.X ), this.CalculateDpiOffsetAdjustment( offset.Y ) );

            if (offset != this.LastWindowOffset)
            {
                this.LastWindowOffset = offset;
                _onOffsetChanged();
            }
        }

        #endregion // Verify

		#endregion //Public

		#endregion //Methods
	}

	#endregion //ElementPixelConverter Class
}
