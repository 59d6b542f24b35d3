using System;
using System.ComponentModel;

namespace Synetors.Controls.Primitives
{
	/// <summary>
	/// The scroll state of one direction of a scrolling element: the range, the viewport, the
	/// offset and the changes a line or page makes; whether its scroll bar shows and is enabled
	/// follows from the range and <see cref="ScrollBarVisibility"/>. Each property that changes
	/// raises <see cref="PropertyChanged"/> under its own name.
	/// </summary>
	internal class ScrollInfo : INotifyPropertyChanged
	{
		private double _minimum;
		private double _maximum;
		private double _viewport;
		private double _offset;
		private double _smallChange = 1;
		private double _largeChangeResolved;
		private bool _computedScrollBarVisibility;
		private bool _computedScrollBarIsEnabled;
		private ScrollInfoBarVisibility _scrollBarVisibility = ScrollInfoBarVisibility.Auto;

		public event PropertyChangedEventHandler PropertyChanged;

		internal double Minimum
		{
			get { return _minimum; }
		}

		internal double Maximum
		{
			get { return _maximum; }
		}

		internal double Viewport
		{
			get { return _viewport; }
		}

		internal double LargeChangeResolved
		{
			get { return _largeChangeResolved; }
		}

		internal bool ComputedScrollBarVisibility
		{
			get { return _computedScrollBarVisibility; }
		}

		internal bool ComputedScrollBarIsEnabled
		{
			get { return _computedScrollBarIsEnabled; }
		}

		/// <summary>
		/// The offset, kept between <see cref="Minimum"/> and <see cref="Maximum"/>.
		/// </summary>
		internal double Offset
		{
			get { return _offset; }
			set { this.Set(ref _offset, Math.Max(_minimum, Math.Min(_maximum, value)), "Offset"); }
		}

		internal double SmallChange
		{
			get { return _smallChange; }
			set { this.Set(ref _smallChange, value, "SmallChange"); }
		}

		internal ScrollInfoBarVisibility ScrollBarVisibility
		{
			get { return _scrollBarVisibility; }
			set
			{
				_scrollBarVisibility = value;
				this.UpdateComputedValues();
			}
		}

		/// <summary>
		/// Sets the viewport and the extent of the content, and the offset within them. The offset
		/// can go up to the extent less the viewport; a page is a viewport.
		/// </summary>
		internal void Initialize(double viewport, double extent, double offset)
		{
			if (double.IsInfinity(viewport) || double.IsNaN(viewport))
				viewport = extent;

			this.Set(ref _minimum, 0, "Minimum");
			this.Set(ref _maximum, Math.Max(0, extent - viewport), "Maximum");
			this.Set(ref _viewport, viewport, "Viewport");
			this.Set(ref _largeChangeResolved, viewport, "LargeChangeResolved");
			this.Offset = offset;
			this.UpdateComputedValues();
		}

		internal void Scroll(double delta)
		{
			this.Offset = _offset + delta;
		}

		internal void Scroll(ScrollInfoAmount amount)
		{
			switch (amount)
			{
				case ScrollInfoAmount.SmallIncrement: this.Scroll(_smallChange); break;
				case ScrollInfoAmount.SmallDecrement: this.Scroll(-_smallChange); break;
				case ScrollInfoAmount.LargeIncrement: this.Scroll(_largeChangeResolved); break;
				case ScrollInfoAmount.LargeDecrement: this.Scroll(-_largeChangeResolved); break;
			}
		}

		internal void ScrollTo(double offset)
		{
			this.Offset = offset;
		}

		private void UpdateComputedValues()
		{
			bool canScroll = _maximum > _minimum;
			bool visible = _scrollBarVisibility == ScrollInfoBarVisibility.Visible
				|| (_scrollBarVisibility == ScrollInfoBarVisibility.Auto && canScroll);
			this.Set(ref _computedScrollBarVisibility, visible, "ComputedScrollBarVisibility");
			this.Set(ref _computedScrollBarIsEnabled, canScroll && _scrollBarVisibility != ScrollInfoBarVisibility.Disabled, "ComputedScrollBarIsEnabled");
		}

		private void Set<T>(ref T field, T value, string propertyName)
		{
			if (Equals(field, value))
				return;

			field = value;
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
