/*
 * Turns a data source into pie slices laid along part of a circle, so that one segment of a ring
 * chart can be drawn and can report clicks, explosion, selection and legend entries back to the
 * ring that owns it. PrepareSlices walks the value indices and an optional trailing "others"
 * entry, giving each slice a share of EndAngle degrees in proportion to its value. The Ring
 * property links the arc to its Ring, whose Owner and RingSeries receive forwarded explode, select
 * and click actions and also gate what the legend shows. OnViewCreated must run before Ring is
 * assigned, because the Ring setter notifies ArcView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors.Shared;
using System.Runtime.CompilerServices;
using System.Collections.Specialized;

namespace Synetors.Controls.Charts
{
	[TSSuppressWidgetMember]
	[TSImportModule("igniteui-core/UIElement", "UIElement")]
	[UwpSuppressWidgetMember]
	[XamSuppressWidgetMember]
	[WFSuppressWidgetMember]
	public class Arc : PieChartBase
	{
		#region Members

		/// <summary>
		/// Typed handle to the view, assigned in OnViewCreated; the Ring setter dereferences it, so
		/// it must be set before a ring is attached.
		/// </summary>
		[TSSuppressSynthesizedInitializer]
		internal ArcView ArcView
		{
			get;
			set;
		}
		/// <summary>
		/// Compared in PropertyUpdatedOverride; it matches the name registered for
		/// EndAngleProperty.
		/// </summary>
		internal const string EndAnglePropertyName = "EndAngle";
		[Weak]
		private Ring _ring;
		#endregion Members

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="Arc"/> class.
		/// </summary>
		public Arc()
		{
			this.DefaultStyleKey = typeof(Arc);
		}
		#endregion Constructors

		#region Internal
		internal override PieChartBaseView CreateView()
		{
			return new ArcView(this);
		}

		internal override void OnViewCreated(PieChartBaseView view)
		{
			base.OnViewCreated(view);
			// This cast holds because CreateView returns an ArcView.
			this.ArcView = (ArcView)view;
		}
		#endregion Internal

		#region Public

		#region Ring

		/// <summary>
		/// Gets the <see cref="Ring"/> object associated with the receiver.
		/// </summary>
		[WFSuppressWidgetMember]
		[XamSuppressWidgetMember]
		[UwpSuppressWidgetMember]
		[Weak]
		public Ring Ring
		{
			get
			{
				return _ring;
			}
			set
			{
				// Passes both the old and the new ring to the view; there is no equality check, so
				// assigning the same ring still notifies.
				Ring old = _ring;
				_ring = value;
				this.ArcView.OnRingChanged(old, _ring);
			}
		}
		#endregion

		#region ArcItem

		/// <summary>
		/// Holds the SliceItems that GetSliceItem searches; PrepareSlices refreshes them only when
		/// this is set.
		/// </summary>
		internal ArcItem ArcItem
		{
			get;
			set;
		}

		#endregion ArcItem

		#region EndAngle

		/// <summary>
		/// Gets or sets the angle in degrees that will be the end angle of all pie slices.
		/// </summary>
		/// <seealso cref="EndAngleProperty"/>
		[WidgetDefaultNumber(360)]
		public double EndAngle
		{
			get { return (double)this.GetValue(Arc.EndAngleProperty); }
			set { this.SetValue(Arc.EndAngleProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="EndAngle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EndAngleProperty = DependencyProperty.Register("EndAngle", typeof(double), typeof(Arc), new PropertyMetadata(360.0,
			(o, e) =>
			{
				(o as Arc).RaisePropertyChanged("EndAngle", e.OldValue, e.NewValue);
			}
			));

		/// <summary>
		/// Copied from EndAngle when it changes, but PrepareSlices reads EndAngle directly.
		/// </summary>
		internal double ActualEndAngle
		{
			get;
			set;
		}
		#endregion EndAngle

		#endregion Public

		internal double ArcBreadth
		{
			get
			{
				// Without a ring the breadth is 0.
				if (this.Ring != null)
				{
					return this.Ring.RingBreadth;
				}
				return 0;
			}
		}

		internal override void OnSliceClick(object sender, SliceClickEventArgs e)
		{
			base.OnSliceClick(sender, e);

			if (this.Ring != null)
			{
				// The click is first handled by the base class and then also goes to the chart
				// that owns the ring series.
				this.Ring.RingSeries.Chart.OnSliceClick(sender, e);
			}
		}

		internal override void ExplodeSlice(Slice slice, bool explode)
		{
			// With no ring or owner, nothing happens, not even the base explode.
			if (this.Ring != null && this.Ring.Owner != null)
			{
				base.ExplodeSlice(slice, explode);

				SliceItem sliceItem = this.GetSliceItem(slice);

				if (sliceItem != null)
				{
					this.Ring.Owner.ExplodeSlice(sliceItem, explode);
				}
			}
		}

		internal override void SelectSlice(Slice slice, bool shouldSelect)
		{
			if (this.Ring != null && this.Ring.Owner != null)
			{
				base.SelectSlice(slice, shouldSelect);

				SliceItem sliceItem = this.GetSliceItem(slice);

				if (sliceItem != null)
				{
					this.Ring.Owner.SelectSlice(sliceItem, shouldSelect);
				}
			}
		}

		/// <summary>
		/// Linear search by reference that returns null when no item wraps the slice; ArcItem must
		/// not be null, or the foreach throws.
		/// </summary>
		internal SliceItem GetSliceItem(Slice slice)
		{
			foreach (SliceItem sliceItem in this.ArcItem.SliceItems)
			{
				if(sliceItem.Slice == slice)
				{
					return sliceItem;
				}
			}
			return null;
		}

		protected override void SelectedIndicesChangedOverride(NotifyCollectionChangedEventArgs args)
		{
			// When selection is not allowed, changes to the selected indices cause no redraw.
			if (this.AllowSliceSelection)
			{
				this.PrepareSlices();
				this.RenderSlices();
				this.RenderLegendItems();
			}
		}

		protected internal override void PrepareSlices()
		{
			if (this.ActualItemsSource == null || this.FastItemsSource == null)
			{
				// A missing source leaves no active slices.
				this.Slices.Count = 0;
				return;
			}

			int toCount = this.ValueIndices.Count;
			// The others slice, when present, is the one extra slice at index toCount - 1.
			bool hasOthersSlice = this.OthersValueIndices.Count > 0;
			double startAngle = RoundAngle(this.ActualStartAngle);
			// The end angle starts at the start angle and grows by each slice's sweep.
			double endAngle = RoundAngle(this.ActualStartAngle);
			this.TotalSliceCount = toCount;

			if (hasOthersSlice)
			{
				toCount++;
			}

			for (int i = 0; i < toCount; i++)
			{
				bool othersSlice = false;
				double value;
				if (i == toCount - 1 && hasOthersSlice)
				{
					value = this.OthersTotal;
					othersSlice = true;
				}
				else
				{
					value = this.ValueColumn[this.ValueIndices[i]];
				}

				if (this.SweepDirection == SweepDirection.Clockwise)
				{
					// The sweep is |value| / Total of EndAngle; with values 30 and 70, Total 100,
					// EndAngle 360 and start 0, the slices span 0 to 108 and 108 to 360, before
					// any rounding by RoundAngle.
					endAngle = endAngle + RoundAngle(Math.Abs(value) * this.EndAngle / this.Total);
				}
				else
				{
					// Counter-clockwise sweeps go toward smaller angles, so the same data gives 0
					// to -108 and -108 to -360.
					endAngle = endAngle - RoundAngle(Math.Abs(value) * this.EndAngle / this.Total);
				}

				Slice slice = this.Slices[i];
				// An inner extent of 100 or more leaves no ring width, so the slice is hidden.
				if (this.ActualInnerExtent >= 100)
				{
					slice.Visibility = Visibility.Collapsed;
				}
				else
				{
					slice.Visibility = Visibility.Visible;
				}

				// All geometry and state are assigned while SuspendCreation is set, and it is
				// cleared only after the last assignment.
				slice.SuspendCreation = true;

				slice.StartAngle = startAngle;
				slice.EndAngle = endAngle;
				slice.InnerExtentStart = slice.InnerExtentEnd = this.ActualInnerExtent;
				slice.IsOthersSlice = othersSlice;
				slice.ExplodedRadius = this.ActualExplodedRadius;
				slice.Index = i;
				slice.DataContext = othersSlice ? this.Others : this.FastItemsSource[this.ValueIndices[i]];
				slice.IsExploded = ExplodedSlices.Contains(i);
				slice.IsSelected = SelectedSlices.Contains(i);

				// Each slice begins where the previous one ended, so the slices tile the sweep
				// without gaps.
				startAngle = endAngle;
				slice.SuspendCreation = false;
			}

			// Setting the count after the loop drops slices left over from a larger earlier pass.
			this.Slices.Count = toCount;

			if (this.ArcItem != null)
			{
				this.ArcItem.UpdateSliceItems(this);
			}
		}

		protected internal override void RenderLegendItems()
		{
			ItemLegend legend = this.Legend as ItemLegend;
			if (legend == null)
			{
				return;
			}

			// The legend is cleared for this ring's series when there are no labels or when the
			// owner no longer lists that series.
			if (this.LabelColumn == null || this.LabelColumn.Count == 0 || (this.Ring != null && this.Ring.RingSeries != null && this.Ring.Owner != null && !this.Ring.Owner.Series.Contains(this.Ring.RingSeries)))
			{
				if (this.Ring != null)
				{
					legend.ClearLegendItemsForSeries(this.Ring.RingSeries);
				}
				legend.FlushTextContentChangedCheck();
				return;
			}

			this.LegendItems = new List<UIElement>();

			foreach (Slice slice in Slices.Active)
			{
				ContentControl legendItemContent = new ContentControl();
				// Each legend entry follows the owner's visibility, so hiding the owner also hides
				// its entries.
				legendItemContent.SetBinding(UIElement.VisibilityProperty, new System.Windows.Data.Binding("Visibility")
				{
					Source = this.Ring.Owner,
					Mode = System.Windows.Data.BindingMode.OneWay
				});
				object sliceLabel = this.GetLabel(slice);
				Brush sliceBrush = slice.Background;
				// The label comes from the others text for the others slice, then from
				// LegendLabelColumn, and finally from LabelColumn.
				object legendLabel = slice.IsOthersSlice ? this.OthersCategoryText :
					((this.LegendLabelColumn != null && this.LegendLabelColumn.Count > 0) ? this.LegendLabelColumn[this.ValueIndices[slice.Index]] :
					(null));
				legendLabel = legendLabel == null && this.LabelColumn.Count > 0 ? this.LabelColumn[this.ValueIndices[slice.Index]] : legendLabel;
				legendItemContent.Content = new PieSliceDataContext()
				{
					Series = this.Ring.RingSeries,
					Slice = slice,
					Item = slice.DataContext,
					ItemBrush = sliceBrush,
					LegendLabel = legendLabel == null ? null : legendLabel.ToString(),
					ItemLabel = sliceLabel == null ? null : sliceLabel.ToString(),
					PercentValue = this.GetPercentValue(slice),
					IsOthersSlice = slice.IsOthersSlice
				};

				PieSliceDataContext ctx = (PieSliceDataContext)legendItemContent.Content;

				// A formatter replaces the chosen label; one formatter applies to ordinary slices
				// and the other only to the others slice.
				if (LegendBindingFormatter != null && !ctx.IsOthersSlice)
				{
					string legendLabelString = LegendBindingFormatter.Format(ctx);
					ctx.LegendLabel = legendLabelString;
				}
				if (LegendOthersBindingFormatter != null && ctx.IsOthersSlice)
				{
					string legendLabelString = LegendOthersBindingFormatter.Format(ctx);
					ctx.LegendLabel = legendLabelString;
				}
				if (LegendItemTemplate != null)
				{
					legendItemContent.ContentTemplate = LegendItemTemplate;
				}
				this.LegendItems.Add(legendItemContent);
			}

			// Entries are inserted into the legend only in itemwise mode and are tagged with the
			// ring series.
			if (legend.IsItemwise == true)
			{
				((IChartItemLegend)legend).CreateLegendItemsInsert(this.LegendItems, this.Ring.RingSeries);
			}
		}

		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			if (propertyName == EndAnglePropertyName)
			{
				// Slices are prepared before labels and both are rendered afterwards, because
				// labels are placed from the new slice angles.
				this.ActualEndAngle = (double)newValue;
				this.PrepareSlices();
				this.PrepareLabels();
				this.RenderSlices();
				this.RenderLabels();
			}
			else if (propertyName == RadiusFactorPropertyName)
			{
				if (this.Ring != null && this.Ring.Owner != null)
				{
					this.Ring.Owner.PrepareCenterPresenter();
				}
			}
			else if (propertyName == LegendPropertyName)
			{
				// The entries are cleared from the legend being replaced, which is held in
				// oldValue.
				ItemLegend legend = oldValue as ItemLegend;
				if (legend != null && this.Ring != null && this.Ring.RingSeries != null)
				{
					legend.ClearLegendItemsForSeries(this.Ring.RingSeries);
					legend.FlushTextContentChangedCheck();
				}
			}
		}
	}
}
