using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Base for scales that map a layer's data values to sizes or brushes; derived scales supply
	/// the mapping and the auto-range calculation.
	/// </summary>
	[DesignTimeVisible(false)]
	public abstract class ValueScale : Control, ILogicalObject
	{
		ILogicalObject logicalParent;

		/// <exclude />
		protected bool ignoreMinimumValueChanged;

		/// <exclude />
		protected bool ignoreMaximumValueChanged;

		/// <exclude />
		protected bool ignoreValueStopsChanged;

		/// <summary>
		/// Derived scales set MinimumValue and MaximumValue from the layer's data; the bool result
		/// is ignored by every caller here.
		/// </summary>
		public abstract bool DoAutoRange();

		/// <summary>
		/// Inverse of GetScaledValue, taking a scaled value back to the data value.
		/// </summary>
		internal abstract double GetUnscaledValue(double v);
		internal abstract double GetScaledValue(double v);
		internal abstract Brush GetScaledBrush(double v, BrushCollection brushes);

		/// <summary>
		/// Gets/sets the parent of the value scale.
		/// </summary>
		public ILogicalObject LogicalParent
		{
			// Setting the parent reruns the auto range only when the parent is a MapLayer, so a
			// scale attached to anything else keeps its current range.
			get { return this.logicalParent; }
            set
            {
            	this.logicalParent = value;
				// Layer is null when the parent is not a MapLayer, so this check also covers a
				// null parent.
				if (this.IsAutoRange && this.Layer != null)
				{
					this.DoAutoRange();
				}
            }
		}

		/// <exclude />
		public MapLayer Layer
		{
			get { return this.LogicalParent as MapLayer; }
		}

		/// <summary>
		/// Identifies the <see cref="MinimumValue"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MinimumValueProperty = DependencyProperty.Register("MinimumValue", typeof(double), typeof(ValueScale), new PropertyMetadata(0.0, new PropertyChangedCallback(OnMinimumValueChanged)));

		/// <summary>
		/// Gets/sets the minimum value of the scale. 
		/// </summary>
		public virtual double MinimumValue
		{
			get { return (double)this.GetValue(MinimumValueProperty); }
			set { this.SetValue(MinimumValueProperty, value); }
		}

		/// <exclude />
		protected virtual void OnMinimumValueChanged(DependencyPropertyChangedEventArgs e)
		{
			this.OnMapScaleChanged(new MapValueScaleChangedEventArgs());
		}

		/// <exclude />
		protected static void OnMinimumValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Derived scales raise this flag around their own writes to MinimumValue, so those
			// writes do not raise ValueScaleChanged.
			if (!(d as ValueScale).ignoreMinimumValueChanged)
				(d as ValueScale).OnMinimumValueChanged(e);
		}
		/// <summary>
		/// Identifies the <see cref="MaximumValue"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MaximumValueProperty = DependencyProperty.Register("MaximumValue", typeof(double), typeof(ValueScale), new PropertyMetadata(1.0, new PropertyChangedCallback(OnMaximumValueChanged)));

		/// <summary>
		/// Gets/sets the maximum value of the scale. 
		/// </summary>
		public virtual double MaximumValue
		{
			get { return (double)this.GetValue(MaximumValueProperty); }
			set { this.SetValue(MaximumValueProperty, value); }
		}

		/// <exclude />
		protected virtual void OnMaximumValueChanged(DependencyPropertyChangedEventArgs e)
		{
			this.OnMapScaleChanged(new MapValueScaleChangedEventArgs());
		}

		/// <exclude />
		protected static void OnMaximumValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Same guard as for MinimumValue, so an auto-range update can write both limits
			// without raising two change events.
			if (!(d as ValueScale).ignoreMaximumValueChanged)
				(d as ValueScale).OnMaximumValueChanged(e);
		}

		/// <summary>
		/// Identifies the <see cref="AutoRange"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AutoRangeProperty = DependencyProperty.Register("AutoRange", typeof(bool), typeof(ValueScale), new PropertyMetadata(true, new PropertyChangedCallback(OnAutoRangeChanged)));

		/// <summary>
		/// Gets/sets whether to automatically resize the scale rage each times the <see cref="MapLayer.ItemsSource"/> is changed. If <c>true</c> the <see cref="MinimumValue"/> and <see cref="MaximumValue"/> properties are automatically set.
		/// </summary>
		public bool IsAutoRange
		{
			get { return (bool)this.GetValue(AutoRangeProperty); }
			set { this.SetValue(AutoRangeProperty, value); }
		}

		/// <exclude />
		protected virtual void OnAutoRangeChanged(DependencyPropertyChangedEventArgs e)
		{
			var oldValue = (bool)e.OldValue;
			var newValue = (bool)e.NewValue;

			// Runs only when auto range goes from off to on; turning it off keeps the last
			// computed range, and setting it to true again changes nothing.
			if (!oldValue && newValue)
				this.DoAutoRange();
		}

		/// <exclude />
		protected static void OnAutoRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as ValueScale).OnAutoRangeChanged(e);
		}

		/// <summary>
		/// Identifies the <see cref="ValueStops"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueStopsProperty = DependencyProperty.Register("ValueStops", typeof(DoubleCollection), typeof(ValueScale), new PropertyMetadata(null, (sender, e) =>
		{
			// Derived scales set this flag while they write their own computed stops, so the write
			// does not loop back into OnValueStopsChanged.
			if ((!(sender as ValueScale).ignoreValueStopsChanged))
				(sender as ValueScale).OnValueStopsChanged(e);
		}));

		/// <summary>
		/// Gets/sets a cullection of user defined value stops, only used of the <see cref="ValueStopCount"/> is 0. 
		/// </summary>
		public virtual DoubleCollection ValueStops
		{
			get { return this.GetValue(ValueStopsProperty) as DoubleCollection; }
			set { this.SetValue(ValueStopsProperty, value); }
		}

		/// <exclude />
		protected virtual void OnValueStopsChanged(DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Identifies the <see cref="ValueStopCount"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueStopCountProperty = DependencyProperty.Register("ValueStopCount", typeof(int), typeof(ValueScale), new PropertyMetadata((sender, e) => (sender as ValueScale).OnValueStopCountChanged(e)));

		/// <summary>
		/// Gets/sets a number of automatic calculated value stops, should be above 0 in order to take effect. 
		/// </summary>
		public int ValueStopCount
		{
			get { return (int)this.GetValue(ValueStopCountProperty); }
			set { this.SetValue(ValueStopCountProperty, value); }
		}

		/// <exclude />
		protected virtual void OnValueStopCountChanged(DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Raised when something in the scale is changed.
		/// </summary>
		public event MapValueScaleChangedEventHandler ValueScaleChanged;

		/// <summary>
		/// Raises the <see cref="ValueScaleChanged"/> event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnMapScaleChanged(MapValueScaleChangedEventArgs e)
		{
			// A local copy keeps a handler removed on another thread from leaving a null delegate
			// between the check and the call.
			MapValueScaleChangedEventHandler h = this.ValueScaleChanged;

			if (h != null)
				h(this, e);
		}
	}
}
