#pragma warning disable 1591

namespace Synetors.Controls.Charts
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Runtime.CompilerServices;
	using Synetors;

	
	#region ProportionalCategoryAngleAxis

	/// <summary>
	/// Represents an axis that measures its scale as a proportion of its members' proportion to the total number of its value.
	/// </summary>
	[WidgetModuleAttribute("RadialChart")]
	[WidgetIgnoreDependsAttribute("XamDataChart")]
	public class ProportionalCategoryAngleAxis : CategoryAngleAxis, ICoalescingModerator
	{
		#region Fields

		private bool _hasOthersSlice;

		#endregion

		#region Properties

		#region OthersContext
		/// <summary>
		/// The context wrapping an array of all the items that would need to be grouped into the 'others' category.
		/// </summary>
		protected internal virtual OthersCategoryContext OthersContext
		{
			get
			{
				return this._othersContext;
			}
		}

		#region ExternalOthersContext
		/// <summary>
		/// Gets and sets the external object corresponding to the OthersContext member of this ProportionalCategoryAngleAxis
		/// </summary>
		protected object ExternalOthersContext { get; set; }
		#endregion

		#region EnsureExternalOthersContext
		/// <summary>
		/// Returns the external object corresponding to the OthersContext member of this ProportionalCategoryAngleAxis
		/// </summary>
		protected object EnsureExternalOthersContext()
		{
			// Created once and then reused, so identity comparisons in IsOthersContext stay
			// stable.
			if ( ExternalOthersContext == null )
			{
				this.ExternalOthersContext = OthersCategoryContext.EnsureExternal( this._othersContext, this.SeriesViewer );
			}
			return this.ExternalOthersContext;
		}
		#endregion

		#region GetOthersContext
		internal object GetOthersContext(bool external)
		{
			if (external)
			{
				return this.EnsureExternalOthersContext();
			}

			return this.OthersContext;
		}

		#region IsOthersContext
		internal bool IsOthersContext(object item)
		{
			// Both the internal context and its external wrapper must count as 'others', since
			// callers may hold either one.
			return item == this.OthersContext || item == this.ExternalOthersContext;
		}
		#endregion

		#endregion

		#endregion

		#region ValueMemberPath

		/// <summary>
		/// Backing field for the ValueMemberPath property.
		/// </summary>
		private string _valueMemberPath;

		/// <summary>
		/// Returns or sets the binding path for the values that will be grouped under an inclusion category.
		/// </summary>
		public string ValueMemberPath
		{
			get
			{
				return this._valueMemberPath;
			}
			set
			{
				string oldValue = this.ValueMemberPath;

				if (value != oldValue)
				{
					this._valueMemberPath = value;
					this.RaisePropertyChanged(ProportionalCategoryAngleAxis.ValueMemberPathPropertyName, oldValue, this.ValueMemberPath);
				}
			}
		}

		/// <summary>
		/// Name of the ValueMemberPath property.
		/// </summary>
		private const string ValueMemberPathPropertyName = "ValueMemberPath";

		#endregion

		#region GetItemValue

		/// <summary>
		/// Returns the unscaled value for the memberPathName in the provided item.
		/// </summary>
		public override object GetItemValue(object item, string memberPathName)
		{
			string key = this.ResolveMemberPath(memberPathName);

			// If this is for the others category then we need to return the right name
			if (HasOthersCategory && key == CategoryAngleAxis.LabelPropertyName)
			{
				// Labels for the 'others' slice resolve to the configured text, whether the item
				// is the context or a wrapper around it.
				if (item is OthersCategoryContext)
				{
					return this.ResolveOthersCategoryText();
				}

				OthersCategoryContext context = GetInternalObject(item) as OthersCategoryContext;
				if (context != null)
				{
					return this.ResolveOthersCategoryText();
				}
			}

			return base.GetItemValue(item, memberPathName);
		}
		#endregion

		#region GetInternalObject
		private object GetInternalObject(object item)
		{
			if (item is System.Runtime.CompilerServices.IWidgetExternalObject)
			{
				return (item as System.Runtime.CompilerServices.IWidgetExternalObject).InternalObject;
			}

			return item;
		}
		#endregion

		#region NormalizationMayContainUnknowns

		/// <summary>
		/// Returns true if the normalization data may contain unknown values.
		/// </summary>
		public bool NormalizationMayContainUnknowns
		{
			get
			{
				// A missing value column counts as possibly containing unknowns, because values
				// then fall back to defaults.
				return null == this.ValueColumn ||
					this.ValueColumn.MayContainUnknowns;
			}
		}

		/// <summary>
		/// Backing store of the ValueColumn property.
		/// </summary>
		private IFastItemColumn<double> _valueColumn;

		/// <summary>
		/// Gets or sets the column containing the values associated with each item in the FastItemsSource.
		/// </summary>
		private IFastItemColumn<double> ValueColumn
		{
			get
			{
				return _valueColumn;
			}
			set
			{
				if ( _valueColumn != value )
				{
					var old = _valueColumn;
					_valueColumn = value;
					this.RaisePropertyChanged( ProportionalCategoryAngleAxis.ValueColumnPropertyName, old, _valueColumn );
				}
			}
		}

		/// <summary>
		/// Name of the ValueColumn property.
		/// </summary>
		internal const string ValueColumnPropertyName = "ValueColumn";

		#endregion

		#region OthersCategoryThreshold

		/// <summary>
		/// Defines the behavior for the OthersCategoryThreshold dependency property.
		/// </summary>
		public static readonly DependencyProperty OthersCategoryThresholdProperty =
			DependencyProperty.Register(
				"OthersCategoryThreshold",
				typeof(double),
				typeof(ProportionalCategoryAngleAxis),
				new PropertyMetadata(3.0, delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
				{
					(o as ProportionalCategoryAngleAxis).RaisePropertyChanged("OthersCategoryThreshold", e.OldValue, e.NewValue);
				})
			);

		/// <summary>
		/// Gets and/or sets the OthersCategoryThreshold property. Gets and/or sets a value used in conjunction with the OthersCategoryType property to decide whether to group the axis labels. By default, the OthersCategoryType is set to Percent and OthersCategoryThreshold is set to 3 as it is good practice to show just the top 3 labels by percentage of the total. Setting OthersCategoryThreshold to 0 will turn this feature off.
		/// </summary>
		[WidgetDefaultNumberAttribute(3d)]
		public double OthersCategoryThreshold
		{
			get
			{
				return (double)this.GetValue(ProportionalCategoryAngleAxis.OthersCategoryThresholdProperty);
			}
			set
			{
				this.SetValue(ProportionalCategoryAngleAxis.OthersCategoryThresholdProperty, value);
			}
		}

		/// <summary>
		/// Name of the OthersCategoryThreshold property.
		/// </summary>
		internal const string OthersCategoryThresholdPropertyName = "OthersCategoryThreshold";

		#endregion

		#region OthersCategoryType

		/// <summary>
		/// Defines the behavior for the OthersCategoryType dependency property.
		/// </summary>
		public static readonly DependencyProperty OthersCategoryTypeProperty =
			DependencyProperty.Register(
				"OthersCategoryType",
				typeof(OthersCategoryType),
				typeof(ProportionalCategoryAngleAxis),
				new PropertyMetadata(OthersCategoryType.Percent, delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
				{
					(o as ProportionalCategoryAngleAxis).RaisePropertyChanged("OthersCategoryType", e.OldValue, e.NewValue);
				})
			);

		/// <summary>
		/// Gets and sets the OthersCategoryType property.
		/// </summary>
		[WidgetDefaultStringAttribute("percent")]
		public OthersCategoryType OthersCategoryType
		{
			get
			{
				return (OthersCategoryType)this.GetValue(ProportionalCategoryAngleAxis.OthersCategoryTypeProperty);
			}
			set
			{
				this.SetValue(ProportionalCategoryAngleAxis.OthersCategoryTypeProperty, value);
			}
		}

		/// <summary>
		/// Name of the OthersCategoryType property.
		/// </summary>
		internal const string OthersCategoryTypePropertyName = "OthersCategoryType";

		#endregion

		#region OthersCategoryText

		/// <summary>
		/// Defines the behavior for the OthersCategoryText dependency property.
		/// </summary>
		public static readonly DependencyProperty OthersCategoryTextProperty =
			DependencyProperty.Register(
				"OthersCategoryText",
				typeof(string),
				typeof(ProportionalCategoryAngleAxis),
				new PropertyMetadata(
					new Synetors.SRProvider().PieChart_Others,
						delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
						{
							(o as ProportionalCategoryAngleAxis).RaisePropertyChanged("OthersCategoryText", e.OldValue, e.NewValue);
						}
					));

		/// <summary>
		/// Gets and sets the OthersCategoryText property. Gets and sets the text of the 'others' category.
		/// </summary>
		[WidgetDefaultString("Others")]
		public string OthersCategoryText
		{
			get
			{
				return (string)this.GetValue(ProportionalCategoryAngleAxis.OthersCategoryTextProperty);
			}
			set
			{
				this.SetValue(ProportionalCategoryAngleAxis.OthersCategoryTextProperty, value);
			}
		}

		/// <summary>
		/// Name of the OthersCategoryText property.
		/// </summary>
		internal const string OthersCategoryTextPropertyName = "OthersCategoryText";

		#endregion

		#region RegisterDoubleColumn
		internal IFastItemColumn<double> RegisterDoubleColumn( string memberPath )
		{
			return this.FastItemsSource.RegisterColumn( memberPath );
		}
		#endregion

		#endregion

		#region Methods

		#region PropertyUpdatedOverride

		/// <summary>
		/// Called when a property is set.
		/// </summary>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			if ( propertyName == ValueMemberPathPropertyName )
			{
				if ( FastItemsSource != null )
				{
					// The old column is released before a new one is registered, so the items
					// source does not keep an unused registration.
					FastItemsSource.DeregisterColumn( ValueColumn );
					this.ValueColumn =
						RegisterDoubleColumn( this.ValueMemberPath );
				}
			}
			else if (propertyName == ValueColumnPropertyName)
			{
				// Setting ValueColumn raises this notification, which forces the slice layout to
				// be rebuilt on the next render.
				_sumDirty = true;
				this._hasOthersSlice = false;
				this.RenderAxis();
			}
			else if ( propertyName == OthersCategoryTextPropertyName ||
				propertyName == OthersCategoryThresholdPropertyName ||
				propertyName == OthersCategoryTypePropertyName )
			{
				_sumDirty = true;
				this._hasOthersSlice = false;
				this.RenderAxis();
				// Changing how items are grouped changes every slice, so dependent series must
				// redraw as well as the axis.
				foreach ( Series item in this.DirectSeries() )
				{
					item.RenderSeries( true );
				}
			}
			else if (propertyName == FastItemsSourcePropertyName )
			{
				_sumDirty = true;
				this._hasOthersSlice = false;

				IFastItemsSource oldac = oldValue as IFastItemsSource;

				if ( oldac != null )
				{
					// Deregistration goes to the old source, because that is where the column was
					// registered.
					oldac.DeregisterColumn( ValueColumn );
					ValueColumn = null;
				}

				if (newValue is IFastItemsSource)
				{
					ValueColumn =
						RegisterDoubleColumn(this.ValueMemberPath);
				}

				this.RenderAxis();
			}
		}
		#endregion

		#region OnFastItemsSourceEvent

		/// <summary>
		/// Handles FastItemsSource events
		/// </summary>
		protected override void OnFastItemsSourceEvent(FastItemsSourceEventArgs e)
		{
			base.OnFastItemsSourceEvent(e);
			// Any change in the data can change the sum and the grouping, so the layout is
			// recomputed lazily on the next use.
			_sumDirty = true;
			this._hasOthersSlice = false;
		}
		#endregion

		#region GetScaledAngle

		/// <summary>
		/// Returns the angle in radians the provided unscaled values is scaled to.
		/// </summary>
		public override double GetScaledAngle(double unscaledAngle)
		{
			// The sum must be current before indexing _starts and _widths. Their length must match
			// CachedItemsCount for the lookup below.
			this.EnsureSumCore();

			if (double.IsNaN(unscaledAngle) ||
				double.IsInfinity(unscaledAngle))
				return double.NaN;

			int count = this.CachedItemsCount;

			// Wraps into [0, count). For example, with count 5, both 7.5 and -2.5 map to 2.5.
			// Whole turns are added back after the fraction is scaled.
			double angle01 = unscaledAngle % count;
			if (angle01 < 0.0)
				angle01 = count + angle01;

			int index = (int)Math.Floor(angle01);

			double currentStart = _starts[index];

			// percent inside of the current value
			double fraction = angle01 - index;

			double currentWidth = 0.0;
			if (double.IsNaN(_widths[index]))
			{
				// A grouped item has a NaN width and contributes no extent. Its angle stays at its
				// start.
				currentWidth = 0 * fraction;
			}
			else
			{
				currentWidth = _widths[index] * fraction;
			}


			// Continuing the 50/30/18/2 example, unscaled 2.5 gives 0.8 + 0.18 * 0.5 = 0.89 of a
			// turn, which is about 5.59 radians before the start offset.
			double angle = currentStart + currentWidth;

			if (this.IsInvertedCached)
				angle = 1.0 - angle;

			double result = angle * 2 * Math.PI;

			// Restores the turns removed by the modulo. For example, 7.5 with count 5 adds one
			// full 2π.
			if (unscaledAngle >= count)
				result += 2 * Math.PI * Math.Floor(unscaledAngle / count);

			if (unscaledAngle < 0)
				result -= 2 * Math.PI * Math.Abs(Math.Floor(unscaledAngle / count));

			return result + _startAngleOffsetRadians;
		}

		/// <summary>
		/// Gets whether the axis has a piecewise projection
		/// </summary>
		public override bool IsPiecewise
		{
			get
			{
				return true;
			}
		}
		#endregion

		#region GetCoordinateCenter

		#region GetItemGroupCenter

		///<summary>
		/// Returns the group center angle of the provided item index and series index.
		/// </summary>
		/// <param name="index">An index, corresponding to the item index of the variable value axis.</param>
		/// <param name="seriesIndex">An index, corresponding to the series index of the variable value series.</param>
		/// <param name="windowRect">The rect for the window.</param>
		/// <param name="viewportRect">The rect of the viewport.</param>
		/// <param name="effectiveViewportRect">The rect for the effective viewport.</param>
		/// <returns>A double representing the center angle of the group.</returns>
		[Unowned]
		internal override double GetItemGroupCenter(int index, int seriesIndex, Rect windowRect, Rect viewportRect, Rect effectiveViewportRect)
		{
			double categoryPercentage = 0.5;

			if (Mode2GroupCount > 1)
			{
				double gap = this.ResolveActualGap(windowRect, viewportRect, effectiveViewportRect);
				double clampedOverlap = 0;

				if (!double.IsNaN(Overlap))
					clampedOverlap = Math.Min(Overlap, 1);

				double remainingCategorySize = 1.0 - 0.5 * gap;
				// With overlap 0, the groups split the remaining size evenly. For example, 3
				// groups with gap 0 give a group size of 1/3 each. With overlap 1, each group
				// takes the full size.
				double groupSize = remainingCategorySize / (Mode2GroupCount - ((Mode2GroupCount - 1) * clampedOverlap));
				double groupPadding = (remainingCategorySize - groupSize) / (Mode2GroupCount - 1);
				categoryPercentage = 0.25 * gap + 0.5 * groupSize + seriesIndex * groupPadding;
			}

			return this.GetItemCategorySize(index, windowRect, viewportRect, effectiveViewportRect) * categoryPercentage;
		}
		#endregion

		internal virtual double GetItemCategorySize(int index, Rect windowRect, Rect viewportRect, Rect effectiveViewportRect)
		{
			// An index outside the data falls back to the uniform category size of the base axis.
			if (index < 0 || index > this.ItemsCount - 1)
				return this.GetCategorySize(windowRect, viewportRect, effectiveViewportRect);

			EnsureSumCore();

			if (double.IsNaN(this._widths[index]))
				return double.NaN;

			// The width is a fraction of a turn, for example 0.3 becomes 0.6π radians.
			return (2 * Math.PI) * this._widths[index];
		}

		#region GetItemGroupSize
		internal override double GetItemGroupSize(int index, Rect windowRect, Rect viewportRect, Rect effectiveViewportRect)
		{
			EnsureSumCore();

			double gap = this.ResolveActualGap(windowRect, viewportRect, effectiveViewportRect);
			double clampedOverlap = 0;

			if (!double.IsNaN(Overlap))
				clampedOverlap = Math.Min(Overlap, 1);

			double remainingCategorySize = 1.0 - 0.5 * gap;
			if (index < 0 || index > this.ItemsCount - 1)
				return this.GetGroupSize(windowRect, viewportRect, effectiveViewportRect);

			double width = this._widths[index];

			if (double.IsNaN(width))
				return double.NaN;

			// This is the same group sizing as GetItemGroupCenter, scaled by this item's own slice
			// instead of a uniform category.
			return ((2 * Math.PI) * width * remainingCategorySize) / (Mode2GroupCount - ((Mode2GroupCount - 1) * clampedOverlap));
		}

		#endregion //GetItemGroupSize

		#endregion //GetCoordinateCenter

		#region ResolveItemsCount

		/// <summary>
		/// Returns the number of unique categories in the current data.
		/// </summary>
		protected override int ResolveItemsCount()
		{
			if ( null == this.FastItemsSource )
				return 0;

			EnsureSumCore();

			// The extra slot is the trailing 'others' slice appended by EnsureSumCore.
			if (_hasOthersSlice)
				return base.ResolveItemsCount() + 1;
			else
				return base.ResolveItemsCount();
		}

		protected override bool IsOthersIndex( int index )
		{
			return this.HasOthersCategory && index == this.ItemsCount - 1;
		}

		protected override string GetOthersLabel()
		{
			return this.ResolveOthersCategoryText();
		}

		#region ShouldSkipLabelIndex
		/// <summary>
		/// Decides whether the label at the given index should be skipped due to special case handling.
		/// </summary>
		protected override bool ShouldSkipLabelIndex(int index)
		{
			// If the width is NaN, it means its not in the list of top N values that should be included
			// and thus we want to skip the label.
			if (index >= 0 && index < this.ItemsCount && double.IsNaN(_widths[index]))
				return true;

			return base.ShouldSkipLabelIndex(index);
		}
		#endregion ShouldSkipLabelIndex
		#endregion

		#region RenderAxisOverride
		/// <summary>
		/// Method to be overridden which is called whenever the axis is rendered.
		/// </summary>
		/// <param name="animate">True if axis should animate. It is possible that the axis will not animate even if this is set to 'true'.</param>
		protected override void RenderAxisOverride(bool animate)
		{
			this.EnsureSumCore();
			base.RenderAxisOverride(animate);
		}
		#endregion RenderAxisOverride

		#region EnsureSum
		/// <summary>
		/// The column containing the computed back-end values
		/// </summary>
		private List<double> _widths = new List<double>();
		private List<double> _starts = new List<double>();
		private List<bool> _isOthersValue = new List<bool>();

		void ICoalescingModerator.EnsureSum()
		{
			this.EnsureSumCore();
		}
		/// <summary>
		/// Recomputes the slice layout only when _sumDirty is set. Afterwards _starts and _widths
		/// hold fractions of the full circle, one entry per data item plus an optional trailing
		/// 'others' entry. For example, with values 50, 30, 18, 2 and the default 3 percent
		/// threshold, the widths are 0.5, 0.3, 0.18, NaN, 0.02 and the starts are 0, 0.5, 0.8,
		/// 0.98, 0.98.
		/// </summary>
		private void EnsureSumCore()
		{
			if (this._sumDirty)
			{
				// The flag must be cleared before ResolveItemsCount is called below, because
				// ResolveItemsCount calls back into this method. Clearing it first turns that call
				// into a no-op instead of recursing.
				this._sumDirty = false;
				// Reset before the first count so that ItemsCount covers only the data items while
				// the per-item lists are rebuilt.
				this._hasOthersSlice = false;
				this.ItemsCount = this.ResolveItemsCount();
				this._othersValue = double.NaN;
				this._othersIndex = -1;

				if ( null != this.ValueColumn && this.ValueColumn.Count > 0 )
				{
					// _sum stays NaN unless at least one finite, non-negative value exists. The
					// second loop uses NaN as the signal to give every item an equal share.
					this._sum = double.NaN;
					bool firstFound = true;
					for ( int i = 0; i < this.ValueColumn.Count; ++i )
					{
						double value = this.ValueColumn[ i ];

						// The following values shouldn't be added to the sum.  They
						// won't result in any angle.
						if ( double.IsNaN(value) || Double.IsInfinity( value ) || value < 0.0 )
							continue;

						if ( firstFound == true )
						{
							firstFound = false;
							this._sum = 0;
						}

						this._sum += value;
					}

					double currentStart = 0;
					double othersSum = 0;
					double shareTotal = double.IsNaN( this._sum ) ? 1.0 : this._sum;

					this._widths.Clear();
					this._starts.Clear();
					this._isOthersValue.Clear();
					List<object> othersItems = new List<object>();

					// Cleared on every recompute so a stale item list never outlives a layout that
					// has no 'others' slice.
					this.OthersContext.Items = null;

					for ( int i = 0; i < this.ValueColumn.Count; ++i )
					{
						double currentWidth = 0;
						if ( double.IsNaN(this._sum) )
						{
							// There are no values or only negative values
							// so all will have the same proportion
							currentWidth = 1.0 / this.ItemsCount;
						}
						else
						{
							double value = this.ValueColumn[ i ];
							// Values that aren't positive should result in no width.
							if ( double.IsNaN(value) || Double.IsInfinity( value ) || value < 0.0 )
								currentWidth = 0.0;
							else
								currentWidth = value;
						}

						bool needsOthers = false;
						if ( this.OthersCategoryType == OthersCategoryType.Value )
						{
							// Value mode compares the raw value with the threshold. Percent mode
							// compares the value's share of the total, times 100. A threshold of 0
							// never groups, because no accepted value is below 0.
							if ( currentWidth < this.OthersCategoryThreshold )
							{
								needsOthers = true;
							}
						}
						else
						{
							if ( ( currentWidth / this._sum ) * 100.0 < this.OthersCategoryThreshold )
							{
								needsOthers = true;
							}
						}

						if ( needsOthers )
						{
							// A grouped item keeps its index, but its width is NaN and it does not
							// advance currentStart. It therefore shares its start with the next
							// slice and takes up no angle.
							othersItems.Add( this.FastItemsSource[ i ] );

							this._starts
								.Add( currentStart );
							this._widths
								.Add( double.NaN );
							this._isOthersValue
								.Add( true );
							othersSum += currentWidth;
						}
						else
						{
							this._starts
								.Add( currentStart );
							this._widths
								.Add( currentWidth / shareTotal );
							this._isOthersValue
								.Add( false );

							currentStart +=
								( currentWidth / shareTotal );
						}
					}

					// The 'others' slice is appended only when the grouped values have a positive
					// total. If every grouped value is 0, no extra index is created.
					if ( othersSum > 0 )
					{
						this._hasOthersSlice = true;
						this._starts
							.Add( currentStart );
						this._widths
							.Add( othersSum / shareTotal );
						this._isOthersValue
							.Add( false );
						this._othersValue = othersSum;
						// This is always the last index, one past the data items, which is what
						// IsOthersIndex and the coalescing column rely on.
						this._othersIndex = this._starts.Count - 1;
						// Because this entry is false in _isOthersValue, the trailing slice itself
						// is never treated as a grouped member.
						this.OthersContext.Items = othersItems.ToArray();
					}
				}
				else if ( this.ItemsCount > 0 )
				{
					// When there is no value column, every item gets an equal share.
					// _isOthersValue is left empty here, so IsOthersValue returns false for every
					// index.
					this._widths.Clear();
					this._starts.Clear();

					double currentStart = 0;
					for ( int i = 0; i < this.ItemsCount; ++i)
					{
						this._starts.Add( currentStart );
						this._widths.Add( 1.0 / this.ItemsCount );
						currentStart += 1.0 / this.ItemsCount;
					}
				}

				// Counted again now that _hasOthersSlice is final, so ItemsCount includes the
				// trailing 'others' slot when it exists.
				this.ItemsCount = this.ResolveItemsCount();
			}
		}

		/// <summary>
		/// The sum of all the values of the FastItemsSource
		/// </summary>
		private double _sum = double.NaN;
		private bool _sumDirty = true;
		private OthersCategoryContext _othersContext = new OthersCategoryContext();
		private double _othersValue = double.NaN;

		public double OthersValue
		{
			get
			{
				return this._othersValue;
			}
		}
		
		private int _othersIndex = -1;
		public int OthersIndex
		{
			get
			{
				return this._othersIndex;
			}
		}

		public bool HasOthersCategory
		{
			get
			{
				return this._hasOthersSlice;
			}
		}
		#endregion

		#region GetScaledValueList
		/// <summary>
		/// Converts a list of unscaled numeric values to their scaled representation per this axis.
		/// </summary>
		/// <param name="unscaledValues">The list of unscaled values that will be modified to their scaled values.</param>
		/// <param name="startIndex">The index to start from in the list of unscaled values to start scaling.</param>
		/// <param name="count">The number of items from startIndex to process.</param>
		/// <param name="p">The scaling parameters data.</param>
		public override void GetScaledValueList(IList<double> unscaledValues, int startIndex, int count, ScalerParams p)
		{
			// scale each value and store back in the list
			for (int i = startIndex; i < startIndex + count; i++)
				unscaledValues[i] = this.GetScaledValue(unscaledValues[i], p);
		}
		#endregion // GetScaledValueList

		#region GetUnscaledAngle

		/// <summary>
		/// Gets the unscaled value the given angle represents.
		/// </summary>
		public override double GetUnscaledAngle([MutableParameter] double scaledAngle)
		{
			// The slice tables must be current, because the binary search below assumes _starts is
			// in ascending order.
			this.EnsureSumCore();

			if (double.IsNaN(scaledAngle) ||
				double.IsInfinity(scaledAngle))
				return double.NaN;

			// defensive check
			if ( null == _starts ||
				0 == _starts.Count ||
				null == _widths ||
				0 == _widths.Count )
			{
				return double.NaN;
			}

			// put the angle into 0 <= angle < 2*PI
			scaledAngle = CoreGeometryUtil.SimplifyAngleRadians( scaledAngle );

			// rotate such that scaledAngle is within 2*PI of startAngle
			while ( scaledAngle < this._startAngleOffsetRadians )
				scaledAngle += 2 * Math.PI;
			while ( scaledAngle > this._startAngleOffsetRadians + 2 * Math.PI )
				scaledAngle -= 2 * Math.PI;

			// After the rotation above, this lies in [0, 1] and is the fraction of a turn measured
			// from the start angle.
			double unscaledValue = (scaledAngle - this._startAngleOffsetRadians) / (2 * Math.PI);
			

			if ( this.IsInverted )
				unscaledValue = 1.0 - unscaledValue;

			int index = -1;
			// Searches the ascending _starts list. Equal starts appear where grouped items share a
			// start with the following slice.
			index = ArrayUtil.BinarySearch( _starts, delegate( double item )
				{
					if ( unscaledValue < item )
						return -1;
					else if ( unscaledValue > item )
						return 1;
					else
						return 0;
				} );

			// We didnt find it, we should lookup where it should be instead
			// this uses the ~x operator which bitflips getting us the next 
			// upward/downward number as a binary search will end on the midpoint
			if (index < 0)
			{
				// A miss returns the bitwise complement of the insertion point. Subtracting one
				// selects the slice whose start is just below the value.
				index = ~index;
				index--;
			}

			// Lets make sure the index is within bounds of the items count
			if (index < 0)
				index = 0;
			if (index > this._starts.Count - 1)
				index = this._starts.Count - 1;

			double unscaledStart = _starts[index];
			double unscaledSize = _widths[index];

			if ( double.IsNaN(unscaledSize) )
			{
				// A zero-extent slice cannot be interpolated, so the value maps to the index
				// itself.
				unscaledValue = index;
			}
			else
			{
				// For example, fraction 0.89 falls in slice 2 (start 0.8, width 0.18) and gives 2
				// + 0.09 / 0.18 = 2.5.
				unscaledValue = index + (unscaledValue - unscaledStart) / unscaledSize;
			}
			
			return unscaledValue;
		}
		#endregion

		#region IsOthersValue
		public bool IsOthersValue(int index)
		{
			if (index < 0 || index > this._isOthersValue.Count - 1)
				return false;

			return this._isOthersValue[index];
		}
		#endregion //IsOthersValue

		#region GetValueLabel
		/// <summary>
		/// Returns the label to be displayed at the provided value.
		/// </summary>
		/// <param name="value">The value to resolve the label of</param>
		/// <returns>A label for the provided value, if avaliable.</returns>
		public override string GetValueLabel(double value)
		{
			// Based on the CategoryMode (road border vs. Ticks) get our group-based rounding functions.
			double roundedValue = value;
			if (CategoryMode.BetweenTicks == this.CategoryMode)
			{
				roundedValue = (int)Math.Round(value);
			}
			else
			{
				roundedValue = (int)Math.Floor(value);
			}
			// Any value at or past the last index is labelled as the 'others' slice when that
			// slice exists.
			if (HasOthersCategory && roundedValue >= ItemsCount - 1)
			{
				roundedValue = ItemsCount - 1;
				return ResolveOthersCategoryText();
			}
			return base.GetValueLabel(value);
		}
		#endregion //GetValueLabel

		#region GetNormalizingValueAtIndex
		/// <summary>
		/// Returns the value used to normalize the item at the provided index, or the fallback value if none is available.
		/// </summary>
		public double GetNormalizingValueAtIndex( int index, double fallbackValue )
		{
			if ( index < 0 || null == this.ValueColumn || index > this.ValueColumn.Count - 1 )
				return fallbackValue;

			return this.ValueColumn[ index ];
		}
		#endregion

		#region GetPercentageValue

		/// <summary>
		/// Returns a precentage value based on the widths array, used to represent
		/// the 'Y' value for radial plot types.
		/// <see cref="_widths"/>
		/// </summary>
		/// <returns>
		/// A precentage value 
		/// </returns>
		public double GetPercentageValue( int labelIndex )
		{
			this.EnsureSumCore();

			// Fractions of the circle are reported as percentages, for example 0.18 becomes 18.
			// Grouped items return NaN, and labelIndex must be within the rebuilt lists.
			return this._widths[labelIndex] * 100;
		}
		#endregion
		#endregion

		#region ResolveOthersCategoryText
		/// <summary>
		/// Return the text for the 'Others' category item.
		/// </summary>
		protected internal string ResolveOthersCategoryText()
		{
			// if null, SRP does not have the correct value for the chart's culture
			if (this.OthersCategoryText != null )
				return this.OthersCategoryText;

			return "Others";
		}
		#endregion
	}
	#endregion


	#region OthersCategoryContext

	/// <summary>
	/// This is supplied as context to various notifications regarding grouped 'others' items.
	/// </summary>
	[Widget]
	[WidgetModule("RadialChart")]
	[TSEmitModuleDefinitions]
	[JsonAPIMarshalByValue]
	[XamWrapper]
	[DontHide]
	[DontObfuscate]
	public class OthersCategoryContext
	{
		/// <summary>
		/// The items that were grouped into the 'others' category.
		/// </summary>
		public object[] Items { get; set; }

		internal static object EnsureExternal( OthersCategoryContext othersContext,
			Synetors.Controls.SeriesViewer seriesViewer
		)
		{
			return othersContext;
		}
	}
	#endregion

	#region FastItemCoalescingColumn

	/// <summary>
	/// A view over a series' value column. Grouped items read as NaN, and the trailing 'others'
	/// slot reads as the sum of the grouped values. When normalizing, each value is divided by the
	/// axis value at the same index.
	/// </summary>
	internal class FastItemCoalescingColumn : IFastItemColumn<double>
	{
		private ICoalescingModerator _moderator;

		private IFastItemColumn<double> _inner;

		public IFastItemColumn<double> Inner
		{
			get { return this._inner; }
		}

		private bool _shouldNormalize;

		public FastItemCoalescingColumn( ICoalescingModerator moderator, IFastItemColumn<double> inner, bool shouldNormalize )
		{
			this._moderator = moderator;
			this._inner = inner;
			this._shouldNormalize = shouldNormalize;
		}

		#region IFastItemColumn<double> Members

		public double this[ int index ]
		{
			get
			{
				double normalizedValue;

				// Grouped items must not draw on their own, because their contribution appears in
				// the 'others' slot.
				if ( this._moderator.IsOthersValue( index ) )
					return double.NaN;

				if ( _moderator.HasOthersCategory && _moderator.OthersIndex == index )
				{
					if ( !this._shouldNormalize )
					{
						return this.GetOthersSum();
					}

					// For example, grouped values 2 and 1 with an axis 'others' value of 3 give
					// 1.0.
					return GetOthersSum() / _moderator.OthersValue;
				}
			

				if ( this._shouldNormalize )
				{
					// Falls back to the item's own value when the axis has no value for the index,
					// which yields 1.
					double normalizingValue = _moderator.GetNormalizingValueAtIndex( index, this._inner[ index ] );
					normalizedValue = this._inner[ index ] / normalizingValue;
				}
				else
					normalizedValue = this._inner[ index ];
				return normalizedValue;
			}
			set
			{
				this._inner[ index ] = value;
			}
		}

		public double Minimum
		{
			get
			{
				if ( this._shouldNormalize )
				{
					// Normalized values are treated as falling in [0, 1] for range purposes.
					return 0.0;
				}
				else
				{
					if ( _moderator.HasOthersCategory )
					{
						// The 'others' total is included in the range, because it can exceed every
						// individual value.
						return Math.Min( _moderator.OthersValue, this._inner.Minimum );
					}

					return this._inner.Minimum;
				}
			}
		}

		public double Maximum
		{
			get
			{
				if ( this._shouldNormalize )
				{
					return 1.0;
				}
				else
				{
					if ( _moderator.HasOthersCategory )
					{
						return Math.Max( _moderator.OthersValue, this._inner.Maximum );
					}

					return this._inner.Maximum;
				}
			}
		}

		public bool MayContainUnknowns
		{
			get
			{
				// Reports possible unknowns whenever any index can read as NaN, which grouped
				// items always do.
				return this._moderator.NormalizationMayContainUnknowns ||
					this._moderator.HasOthersCategory ||
					this._inner.MayContainUnknowns;
			}
		}

		#endregion

		#region ICollection<double> Members

		public int Count
		{
			// Follows the axis count, which includes the trailing 'others' slot, so indexing can
			// reach one past the inner column.
			get { return this._moderator.ItemsCount; }
		}

		public bool IsReadOnly
		{
			get { return this._inner.IsReadOnly; }
		}

		#region IFastItemColumnPropertyName Members

		public string PropertyName
		{
			get
			{
				return this._inner.PropertyName;
			}
		}

		#endregion

		public void Add( double item )
		{
			this._inner.Add( item );
		}

		public void Clear()
		{
			this._inner.Clear();
		}

		public bool Contains( double item )
		{
			return this._inner.Contains( item );
		}

		public void CopyTo( double[] array, int arrayIndex )
		{
			for ( int i = 0; i < this.Count; ++i )
			{
				if ( this._moderator.HasOthersCategory && i == this._moderator.OthersIndex )
					array[arrayIndex + i] = double.NaN;
				else if ( this._shouldNormalize )
				{
					double normalizingValue = this._moderator.GetNormalizingValueAtIndex( i, this._inner[i] );
					array[arrayIndex + i] = this._inner[ i ] / normalizingValue;
				}
				else
					array[arrayIndex + i] = this._inner[ i ];

				// The 'others' slot overwrites whatever was written for that index just above.
				if ( this._moderator.HasOthersCategory && i == this._moderator.OthersIndex )
				{
					if ( !this._shouldNormalize )
					{
						array[ arrayIndex + i ] = this.GetOthersSum();
					}
					else
					{
						double othersValue = this.GetOthersSum() / this._moderator.OthersValue;

						array[ arrayIndex + i ] = othersValue;
					}

				}
			}
		}

		[CatchesAll]
		public IEnumerator<double> GetEnumerator()
		{
			int index = 0;
			foreach ( double value in this._inner )
			{
				if ( this._shouldNormalize )
				{
					double normalizingValue = _moderator.GetNormalizingValueAtIndex( index, this._inner[index] );
					yield return this._inner[ index ] / normalizingValue;
				}
				else
					yield return this._inner[ index ];

				index++;
			}

			// The 'others' value is yielded after all inner values, matching its position as the
			// last index.
			if ( this._moderator.HasOthersCategory )
			{
				if ( !this._shouldNormalize )
				{
					yield return this.GetOthersSum();
				}
				else
				{
					var othersValue = this.GetOthersSum() / this._moderator.OthersValue;

					yield return othersValue;
				}
			}
		}

		public object GetItem( int index )
		{
			if ( this._moderator.HasOthersCategory && index == this._moderator.OthersIndex )
			{
				return this._inner.Minimum;
			}
			return this._inner.GetItem( index );
		}

		#endregion

		#region IList<double> Members

		public int IndexOf( double item )
		{
			int innerIndex = this._inner.IndexOf( item );

			if ( innerIndex >= 0 )
				return innerIndex;

			// Values not found in the inner column may still match the 'others' total.
			if ( item == this._moderator.OthersValue )
				return this._moderator.OthersIndex;

			return -1;
		}

		public void Insert( int index, double item )
		{
			this._inner.Insert( index, item );
		}

		public bool Remove( double item )
		{
			return this._inner.Remove( item );
		}

		public void RemoveAt( int index )
		{
			this._inner.RemoveAt( index );
		}

		#endregion

		#region IEnumerable Members

		[CatchesAll]
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			int index = 0;
			foreach ( double value in this._inner )
			{
				if ( this._shouldNormalize )
				{
					double normalizingValue = _moderator.GetNormalizingValueAtIndex( index, this._inner[index] );
					yield return this._inner[ index ] / normalizingValue;
				}
				else
					yield return this._inner[ index ];

				index++;
			}

			if ( this._moderator.HasOthersCategory )
			{
				if ( !this._shouldNormalize )
				{
					yield return this.GetOthersSum();
				}
				else
				{
					var othersValue = this.GetOthersSum() / this._moderator.OthersValue;

					yield return othersValue;
				}
			}
		}

		#endregion

		public double OthersValue
		{
			get
			{
				return GetOthersSum();
			}
		}

		/// <summary>
		/// Uses the same rule as the axis sum: NaN, infinite and negative values are left out.
		/// </summary>
		private double GetOthersSum()
		{
			double result = 0;

			for ( int i = 0; i < Count; i++ )
			{
				if ( _moderator.IsOthersValue( i ) )
				{
					double value = this._inner[ i ];
					if ( !double.IsNaN( value ) && !double.IsInfinity( value ) && value >= 0.0 )
					{
						result += value;
					}
				}
			}

			return result;
		}
	}
	#endregion
}
#pragma warning restore 1591
