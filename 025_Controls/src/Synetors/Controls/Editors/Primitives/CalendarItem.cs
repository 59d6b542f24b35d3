#region Using directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Windows.Automation.Peers;
using System.Globalization;

using Synetors.AutomationPeers;
using Synetors.Controls.Primitives;

#endregion // Using directives

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// A UI item in a <see cref="CalendarPanel"/> typically associated with a date.
	/// </summary>
	[TemplateVisualState(Name = "Day", GroupName = "CalendarStates")]
	[TemplateVisualState(Name = "Month", GroupName = "CalendarStates")]
	[TemplateVisualState(Name = "Year", GroupName = "CalendarStates")]
	[TemplateVisualState(Name = "Decade", GroupName = "CalendarStates")]
	[TemplateVisualState(Name = "Century", GroupName = "CalendarStates")]
	[TemplateVisualState(Name = "Focused", GroupName = "FocusStates")]
	[TemplateVisualState(Name = "Unfocused", GroupName = "FocusStates")]
	[TemplateVisualState(Name = "Active", GroupName = "ActiveStates")]
	[TemplateVisualState(Name = "IsNotLeadingOrTrailing", GroupName = "LeadingOrTrailingStates")]
	[TemplateVisualState(Name = "RegularDay", GroupName = "DayStates")]
	[TemplateVisualState(Name = "Today", GroupName = "DayStates")]
	[TemplateVisualState(Name = "Selected", GroupName = "SelectionStates")]
	[TemplateVisualState(Name = "Unselected", GroupName = "SelectionStates")]
	[TemplateVisualState(Name = "SelectedUnfocused", GroupName = "SelectionStates")]
	[DesignTimeVisible(false)]
	[TemplateVisualState(Name = "Inactive", GroupName = "ActiveStates")]
	[TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
	[TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
	[TemplateVisualState(Name = "Disabled", GroupName = "CommonStates")]
	[TemplateVisualState(Name = "IsHighlighted", GroupName = "HighlightStates")]
	[TemplateVisualState(Name = "IsNotHighlighted", GroupName = "HighlightStates")]
	[TemplateVisualState(Name = "IsLeadingOrTrailing", GroupName = "LeadingOrTrailingStates")]
	public class CalendarItem : ContentControl, ISelectableElement, ISelectableItem, IResourceProviderClient
	{
		#region Member Variable Declarations
		private CalendarItemGroup		_group;
		// The item starts with visual state marked dirty, so the first flush after initialization
		// applies states even if no property has changed yet.
		private PropFlags				_propFlags = PropFlags.VisualStateDirty;
		#endregion // Member Variable Declarations

		#region Static Fields

		#region ComputedBackground

		private static readonly DependencyPropertyKey ComputedBackgroundPropertyKey =
			DependencyPropertyUtilities.RegisterReadOnly("ComputedBackground", typeof(Brush), typeof(CalendarItem),
			new SolidColorBrush(Colors.Transparent), null);

		/// <summary>
		/// Identifies the <see cref="ComputedBackground"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ComputedBackgroundProperty =
			ComputedBackgroundPropertyKey.DependencyProperty;

		#endregion // ComputedBackground

		#region ComputedBorderBrush

		private static readonly DependencyPropertyKey ComputedBorderBrushPropertyKey =
			DependencyPropertyUtilities.RegisterReadOnly("ComputedBorderBrush", typeof(Brush), typeof(CalendarItem),
			new SolidColorBrush(Colors.Transparent), null);

		/// <summary>
		/// Identifies the <see cref="ComputedBorderBrush"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ComputedBorderBrushProperty =
			ComputedBorderBrushPropertyKey.DependencyProperty;

		#endregion // ComputedBorderBrush

		#region ComputedForeground

		private static readonly DependencyPropertyKey ComputedForegroundPropertyKey =
			DependencyPropertyUtilities.RegisterReadOnly("ComputedForeground", typeof(Brush), typeof(CalendarItem),
			new SolidColorBrush(Colors.Black), null);

		/// <summary>
		/// Identifies the <see cref="ComputedForeground"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ComputedForegroundProperty =
			ComputedForegroundPropertyKey.DependencyProperty;

		#endregion // ComputedForeground

		#region ComputedInnerBorderBrush

		private static readonly DependencyPropertyKey ComputedInnerBorderBrushPropertyKey =
			DependencyPropertyUtilities.RegisterReadOnly("ComputedInnerBorderBrush", typeof(Brush), typeof(CalendarItem),
			new SolidColorBrush(Colors.Transparent), null);

		/// <summary>
		/// Identifies the <see cref="ComputedInnerBorderBrush"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ComputedInnerBorderBrushProperty =
			ComputedInnerBorderBrushPropertyKey.DependencyProperty;

		#endregion // ComputedInnerBorderBrush

		#region ContainsSelectedDates

		internal static readonly DependencyPropertyKey ContainsSelectedDatesPropertyKey =
			DependencyPropertyUtilities.RegisterReadOnly("ContainsSelectedDates", typeof(bool), typeof(CalendarItem),
			KnownBoxes.FalseBox,
			OnContainsSelectedDatesChanged);

		/// <summary>
		/// Identifies the <see cref="ContainsSelectedDates"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ContainsSelectedDatesProperty =
			ContainsSelectedDatesPropertyKey.DependencyProperty;

		#endregion //ContainsSelectedDates

		#region ContainsToday

		internal static readonly DependencyPropertyKey ContainsTodayPropertyKey =
			DependencyPropertyUtilities.RegisterReadOnly("ContainsToday", typeof(bool), typeof(CalendarItem),
			KnownBoxes.FalseBox,
			OnContainsTodayChanged);

		/// <summary>
		/// Identifies the <see cref="ContainsToday"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ContainsTodayProperty =
			ContainsTodayPropertyKey.DependencyProperty;

		#endregion //ContainsToday

		#region EndDate

		private static readonly DependencyPropertyKey EndDatePropertyKey =
			DependencyPropertyUtilities.RegisterReadOnly("EndDate", typeof(DateTime), typeof(CalendarItem),
			DateTime.MinValue,
			OnEndDateChanged);

		/// <summary>
		/// Identifies the <see cref="EndDate"/> dependency property
		/// </summary>
		/// <remarks>
		/// <para class="body">The <see cref="EndDate"/> contains the inclusive upper bound of the date associated with this item.</para>
		/// <para class="body">At the day level of zoom this value is typically the same as <see cref="StartDate"/>. However, at higher 
		/// zoom levels <see cref="EndDate"/> is different. For example, for an item that belongs to a <see cref="CalendarMonthGroup"/>,
		/// <see cref="StartDate"/> will point to the first day of that month and <see cref="EndDate"/> will point to the last day of that 
		/// month.</para>
		/// <para class="note"><b>Note:</b> the value returned by <see cref="EndDate"/> may not be appropriate for making internal date 
		/// comparisons. If <see cref="Group"/> is not <c>null</c>, uses the date infomration maintained by the 
		/// group's <see cref="CalendarItemGroup.CalendarManager"/>.</para>
		/// </remarks>
		public static readonly DependencyProperty EndDateProperty =
			EndDatePropertyKey.DependencyProperty;
		#endregion //EndDate

		#region IsActive

		internal static readonly DependencyPropertyKey IsActivePropertyKey =
			DependencyPropertyUtilities.RegisterReadOnly("IsActive", typeof(bool), typeof(CalendarItem),
				KnownBoxes.FalseBox,
				OnIsActivePropertyChanged);

		/// <summary>
		/// Identifies the <see cref="IsActive"/> dependency property.
		/// </summary>
		/// <seealso cref="IsActive"/>
		public static readonly DependencyProperty IsActiveProperty =
			IsActivePropertyKey.DependencyProperty;

		/// <summary>
		/// Gets a value representing whether this element is in the context of an active view.
		/// </summary>
		/// <returns>This property will be true if this element's containing view has focus.
		/// This property is useful when determining the appearance of this element; for instance,
		/// when rendering in an inactive state, selected items may appear blue. However, in an active
		/// state they may appear gray. </returns>
		/// <seealso cref="IsActiveProperty"/>
		[Bindable(true, BindingDirection.OneWay)]
		[ReadOnly(true)]
		public bool IsActive
		{
			// The getter reads the flag mirror rather than the dependency property. The mirror is
			// kept in step by the change handler, so reads avoid a dependency property lookup.
			get { return InternalGetPropValue(PropFlags.IsActive); }
			internal set { this.SetValue(IsActivePropertyKey, value); }
		} 
		#endregion //IsActive

		#region IsHighlighted

		internal static readonly DependencyPropertyKey IsHighlightedPropertyKey =
			DependencyPropertyUtilities.RegisterReadOnly("IsHighlighted", typeof(bool), typeof(CalendarItem),
			KnownBoxes.FalseBox,
			OnIsHighlightedChanged);

		/// <summary>
		/// Identifies the <see cref="IsHighlighted"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsHighlightedProperty =
			IsHighlightedPropertyKey.DependencyProperty;

		#endregion //IsHighlighted

		#region IsLeadingOrTrailingItem

		internal static readonly DependencyPropertyKey IsLeadingOrTrailingItemPropertyKey =
			DependencyPropertyUtilities.RegisterReadOnly("IsLeadingOrTrailingItem", typeof(bool), typeof(CalendarItem),
			KnownBoxes.FalseBox, OnIsLeadingOrTrailingItemChanged);

		/// <summary>
		/// Identifies the <see cref="IsLeadingOrTrailingItem"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsLeadingOrTrailingItemProperty =
			IsLeadingOrTrailingItemPropertyKey.DependencyProperty;

		#endregion //IsLeadingOrTrailingItem

		#region IsSelected

		/// <summary>
		/// Identifies the <see cref="IsSelected"/> dependency property key
		/// </summary>
		internal static readonly DependencyPropertyKey IsSelectedPropertyKey =
			DependencyPropertyUtilities.RegisterReadOnly("IsSelected", typeof(bool), typeof(CalendarItem),
			KnownBoxes.FalseBox, OnIsSelectedChanged);

		/// <summary>
		/// Identifies the <see cref="IsSelected"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsSelectedProperty =
			IsSelectedPropertyKey.DependencyProperty;

		#endregion //IsSelected

		#region IsSelectionActive

		internal static readonly DependencyPropertyKey IsSelectionActivePropertyKey =
			DependencyPropertyUtilities.RegisterReadOnly("IsSelectionActive", typeof(bool), typeof(CalendarItem),
			KnownBoxes.FalseBox,
			OnIsSelectionActiveChanged);

		/// <summary>
		/// Identifies the <see cref="IsSelectionActive"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsSelectionActiveProperty =
			IsSelectionActivePropertyKey.DependencyProperty;

		#endregion //IsSelectionActive

		#region IsToday

		internal static readonly DependencyPropertyKey IsTodayPropertyKey =
			DependencyPropertyUtilities.RegisterReadOnly("IsToday", typeof(bool), typeof(CalendarItem),
			KnownBoxes.FalseBox, OnIsTodayChanged);

		/// <summary>
		/// Identifies the <see cref="IsToday"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsTodayProperty =
			IsTodayPropertyKey.DependencyProperty;

		#endregion //IsToday

		#region StartDate

		/// <summary>
		/// Identifies the <see cref="StartDate"/> dependency property key
		/// </summary>
		private static readonly DependencyPropertyKey StartDatePropertyKey =
			DependencyPropertyUtilities.RegisterReadOnly("StartDate", typeof(DateTime), typeof(CalendarItem),
			DateTime.MinValue,
			OnStartDateChanged);

		/// <summary>
		/// Identifies the <see cref="StartDate"/> dependency property
		/// </summary>
		/// <remarks>
		/// <para class="body">The <see cref="StartDate"/> contains the inclusive lower bounds of the date associated with this item.</para>
		/// <para class="body">At the day level of zoom this value is typically the same as <see cref="EndDate"/>. However, at higher 
		/// zoom levels <see cref="EndDate"/> is different. For example, for an item that belongs to a <see cref="CalendarMonthGroup"/>,
		/// <see cref="StartDate"/> will point to the first day of that month and <see cref="EndDate"/> will point to the last day of that 
		/// month.</para>
		/// <para class="note"><b>Note:</b> the value returned by <see cref="StartDate"/> may not be appropriate for making internal date 
		/// comparisons. If <see cref="Group"/> is not <c>null</c>, uses the date infomration maintained by the 
		/// group's <see cref="CalendarItemGroup.CalendarManager"/>.</para>
		/// </remarks>
		public static readonly DependencyProperty StartDateProperty =
			StartDatePropertyKey.DependencyProperty;

		#endregion //StartDate

		#endregion //Static Fields

		#region Constructors

		static CalendarItem()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CalendarItem), new FrameworkPropertyMetadata(typeof(CalendarItem)));
			KeyboardNavigation.DirectionalNavigationProperty.OverrideMetadata(typeof(CalendarItem), new FrameworkPropertyMetadata(KeyboardNavigationMode.None));
			UIElement.IsEnabledProperty.OverrideMetadata(typeof(CalendarItem), new FrameworkPropertyMetadata(OnIsEnabledPropertyChanged));
		} 
		#endregion //Constructors

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="CalendarItem"/> for today's date.
		/// </summary>
		public CalendarItem()
			: this(DateTime.Today, DateTime.Today, null)
		{
		} 

		// The dates are set before the group is assigned, so the date change handlers run while
		// the group is still null. Formatting is deferred anyway, because no template has been
		// applied yet.
		internal CalendarItem(DateTime startDate, DateTime endDate, CalendarItemGroup group)
		{
			this.SetValue(StartDatePropertyKey, startDate);
			this.SetValue(EndDatePropertyKey, endDate);
			this._group = group;
		}
		#endregion //Constructor

		#region Properties

		#region Public
		#region ComputedBackground

		/// <summary>
		/// Returns the resolved value for the <see cref="Control.Background"/> property
		/// </summary>
		public Brush ComputedBackground
		{
			get { return (Brush)this.GetValue(ComputedBackgroundProperty); }
			internal set { this.SetValue(ComputedBackgroundPropertyKey, value); }
		}

		#endregion //ComputedBackground

		#region ComputedBorderBrush

		/// <summary>
		/// Returns the resolved value for the <see cref="Control.BorderBrush"/>
		/// </summary>
		public Brush ComputedBorderBrush
		{
			get { return (Brush)this.GetValue(ComputedBorderBrushProperty); }
			internal set { this.SetValue(ComputedBorderBrushPropertyKey, value); }
		}

		#endregion // ComputedBorderBrush

		#region ComputedForeground

		/// <summary>
		/// Returns the resolved value for the <see cref="Control.Foreground"/> property.
		/// </summary>
		public Brush ComputedForeground
		{
			get { return (Brush)this.GetValue(ComputedForegroundProperty); }
			internal set { this.SetValue(ComputedForegroundPropertyKey, value); }
		}

		#endregion // ComputedForeground

		#region ComputedInnerBorderBrush

		/// <summary>
		/// Returns the resolved value for a non-calendar property describing a secondary border inside the element.
		/// </summary>
		public Brush ComputedInnerBorderBrush
		{
			get { return (Brush)this.GetValue(ComputedInnerBorderBrushProperty); }
			internal set { this.SetValue(ComputedInnerBorderBrushPropertyKey, value); }
		}

		#endregion // ComputedInnerBorderBrush

		#region ContainsSelectedDates

		private static void OnContainsSelectedDatesChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			CalendarItem item = target as CalendarItem;
			// The bit field mirrors the dependency property, and it must be updated before
			// UpdateVisualStates, which reads the flags.
			item.InternalSetPropValue(PropFlags.ContainsSelectedDates, (bool)e.NewValue);
			item.UpdateVisualStates();
		}

		/// <summary>
		/// Returns whether the <see cref="StartDate"/> or <see cref="EndDate"/> of this item overlaps with any of the dates in the parent <see cref="CalendarBase"/>'s <see cref="CalendarBase.SelectedDates"/> collection.
		/// </summary>
		[ReadOnly(true)]
		[Bindable(true)]
		public bool ContainsSelectedDates
		{
			get
			{
				return InternalGetPropValue(PropFlags.ContainsSelectedDates);
			}
			internal set
			{
				this.SetValue(ContainsSelectedDatesPropertyKey, value);
			}
		}
		#endregion //ContainsSelectedDates

		#region ContainsToday

		private static void OnContainsTodayChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			CalendarItem item = target as CalendarItem;
			item.InternalSetPropValue(PropFlags.ContainsToday, (bool)e.NewValue);
			item.UpdateVisualStates();
		}

		/// <summary>
		/// Returns whether this item's <see cref="StartDate"/> or <see cref="EndDate"/> contains <see cref="DateTime.Today"/> or not.
		/// </summary>
		[ReadOnly(true)]
		[Bindable(true)]
		public bool ContainsToday
		{
			get
			{
				return InternalGetPropValue(PropFlags.ContainsToday);
			}
			internal set
			{
				this.SetValue(ContainsTodayPropertyKey, value);
			}
		}

		#endregion //ContainsToday

		#region EndDate

		private static void OnEndDateChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			CalendarItem item = target as CalendarItem;
			item.FormatContent();
		}

		/// <summary>
		/// Returns the inclusive upper bound of the date associated with this item.
		/// </summary>
		/// <remarks>
		/// <para class="body">The <see cref="EndDate"/> contains the inclusive upper bound of the date associated with this item.</para>
		/// <para class="body">At the day level of zoom this value is typically the same as <see cref="StartDate"/>. However, at higher 
		/// zoom levels <see cref="EndDate"/> is different. For example, for an item that belongs to a <see cref="CalendarMonthGroup"/>,
		/// <see cref="StartDate"/> will point to the first day of that month and <see cref="EndDate"/> will point to the last day of that 
		/// month.</para>
		/// <para class="note"><b>Note:</b> the value returned by <see cref="EndDate"/> may not be appropriate for making internal date 
		/// comparisons. If <see cref="Group"/> is not <c>null</c>, uses the date infomration maintained by the 
		/// group's <see cref="CalendarItemGroup.CalendarManager"/>.</para>
		/// </remarks>
		[ReadOnly(true)]
		[Bindable(true)]
		public DateTime EndDate
		{
			get { return (DateTime)this.GetValue(EndDateProperty); }
			internal set { this.SetValue(EndDatePropertyKey, value); }
		}

		#endregion //EndDate

		#region IsActive

		/// <summary>
		/// Handles changes to the <see cref="IsActive"/> dependency property.
		/// </summary>
		/// <seealso cref="IsActive"/>
		internal static void OnIsActivePropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			CalendarItem item = target as CalendarItem;
			if (item != null)
			{
				item.InternalSetPropValue(PropFlags.IsActive, (bool)e.NewValue);
				item.UpdateVisualStates();
			}
		}

		#endregion //IsActive

		#region IsHighlighted

		private static void OnIsHighlightedChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			CalendarItem item = target as CalendarItem;
			item.InternalSetPropValue(PropFlags.IsHighlighted, (bool)e.NewValue);
			item.UpdateVisualStates();
		}

		/// <summary>
		/// Returns whether this item is highlighted or not.
		/// </summary>
		public bool IsHighlighted
		{
			get
			{
				return InternalGetPropValue(PropFlags.IsHighlighted);
			}
			internal set
			{
				this.SetValue(IsHighlightedPropertyKey, value);
			}
		}

		#endregion //IsHighlighted

		#region IsLeadingOrTrailingItem

		private static void OnIsLeadingOrTrailingItemChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			CalendarItem item = target as CalendarItem;
			item.InternalSetPropValue(PropFlags.IsLeadingOrTrailingItem, (bool)e.NewValue);
			item.UpdateVisualStates();
		}

		/// <summary>
		/// Returns whether this item's exisits in a leading or trailing position relative to current view.
		/// </summary>
		[ReadOnly(true)]
		[Bindable(true)]
		public bool IsLeadingOrTrailingItem
		{
			get
			{
				return InternalGetPropValue(PropFlags.IsLeadingOrTrailingItem);
			}
			internal set
			{
				this.SetValue(IsLeadingOrTrailingItemPropertyKey, value);
			}
		}
		#endregion //IsLeadingOrTrailingItem

		#region IsSelected

		private static void OnIsSelectedChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			CalendarItem item = target as CalendarItem;
			item.InternalSetPropValue(PropFlags.IsSelected, (bool)e.NewValue);
			item.UpdateVisualStates();
		}

		/// <summary>
		/// Returns whether this item is selected or not.
		/// </summary>
		[ReadOnly(true)]
		public bool IsSelected
		{
			get
			{
				return InternalGetPropValue(PropFlags.IsSelected);
			}
			internal set
			{
				this.SetValue(IsSelectedPropertyKey, value);
			}
		}
		#endregion //IsSelected

		#region IsSelectionActive

		/// <summary>
		/// Handles changes to the <see cref="IsSelectionActive"/> dependency property.
		/// </summary>
		private static void OnIsSelectionActiveChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			CalendarItem item = target as CalendarItem;
			item.InternalSetPropValue(PropFlags.IsSelectionActive, (bool)e.NewValue);
			item.UpdateVisualStates();
		}

		/// <summary>
		/// Returns whether this element is selectable or not.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property is useful when determining the
		/// appearance of this element; for instance, when rendering in an unfocused state, selected items appear blue.
		/// However, in a focused state they appear gray. </para>
		/// </remarks>
		[ReadOnly(true)]
		[Bindable(true)]
		public bool IsSelectionActive
		{
			get
			{
				return InternalGetPropValue(PropFlags.IsSelectionActive);
			}
			internal set
			{
				this.SetValue(IsSelectionActivePropertyKey, value);
			}
		}
		#endregion //IsSelectionActive

		#region IsToday

		private static void OnIsTodayChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			CalendarItem item = target as CalendarItem;
			item.InternalSetPropValue(PropFlags.IsToday, (bool)e.NewValue);
			item.UpdateVisualStates();
		}

		/// <summary>
		/// Returns whether the associated date is <see cref="DateTime.Today"/> or not.
		/// </summary>
		[ReadOnly(true)]
		[Bindable(true)]
		public bool IsToday
		{
			get
			{
				return InternalGetPropValue(PropFlags.IsToday);
			}
			internal set
			{
				this.SetValue(IsTodayPropertyKey, value);
			}
		}

		#endregion //IsToday

		#region StartDate

		private static void OnStartDateChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			CalendarItem item = target as CalendarItem;
			item.FormatContent();
		}

		/// <summary>
		/// Returns the inclusive lower bounds of the date associated with this item.
		/// </summary>
		/// <remarks>
		/// <para class="body">The <see cref="StartDate"/> contains the inclusive lower bounds of the date associated with this item.</para>
		/// <para class="body">At the day level of zoom this value is typically the same as <see cref="EndDate"/>. However, at higher 
		/// zoom levels <see cref="EndDate"/> is different. For example, for an item that belongs to a <see cref="CalendarMonthGroup"/>,
		/// <see cref="StartDate"/> will point to the first day of that month and <see cref="EndDate"/> will point to the last day of that 
		/// month.</para>
		/// <para class="note"><b>Note:</b> the value returned by <see cref="StartDate"/> may not be appropriate for making internal date 
		/// comparisons. If <see cref="Group"/> is not <c>null</c>, uses the date infomration maintained by the 
		/// group's <see cref="CalendarItemGroup.CalendarManager"/>.</para>
		/// </remarks>
		[ReadOnly(true)]
		[Bindable(true)]
		public DateTime StartDate
		{
			get { return (DateTime)this.GetValue(StartDateProperty); }
			internal set { this.SetValue(StartDatePropertyKey, value); }
		} 
		#endregion //StartDate
		#endregion //Public
		#region Internal/Private Properties

		internal CalendarItemGroup Group
		{
			get { return this._group; }
		}
		internal CalendarManager CalendarManager
		{
			get
			{
				// Without a group, the current-culture manager is used, so ToString can still
				// format the dates.
				if (null != this.Group)
					return this.Group.CalendarManager;

				return Synetors.Controls.Editors.CalendarManager.CurrentCulture;
			}
		}
		#endregion //Internal/Private Properties 
		#endregion //Properties

		#region Methods

		#region Internal/Private
		internal int CompareTo(DateTime date)
		{
			// The result is relative to the item's range, not to the date. For example, with a
			// range of March 1 to March 31, a date of February 10 gives 1, a date of April 2 gives
			// -1, and March 15 gives 0.
			return date < this.StartDate ? 1 : date > this.EndDate ? -1 : 0;
		}
		internal bool ContainsDate(DateTime date)
		{
			// Both bounds are inclusive. For a day item, where StartDate equals EndDate, only that
			// exact DateTime matches, including its time part.
			return date >= this.StartDate && date <= this.EndDate;
		}

		internal bool InternalGetPropValue(PropFlags prop)
		{
			return ((this._propFlags & prop) != 0);
		}

		// Setting a flag never triggers a flush; only clearing IsInitializing replays deferred
		// work.
		internal void InternalSetPropValue(PropFlags prop, bool value)
		{
			if (value)
				this._propFlags |= prop;
			else
			{
				this._propFlags &= ~prop;

				// Clearing IsInitializing is the point where deferred work is flushed: content
				// formatting first, then visual states, so the states are computed against the
				// final content.
				if (prop == PropFlags.IsInitializing)
				{
					if (this.InternalGetPropValue(PropFlags.FormattedContentDirty))
						this.FormatContent();

					if (this.InternalGetPropValue(PropFlags.VisualStateDirty))
						this.UpdateVisualStates();
				}
			}
		}

		internal void OnCurrentModeChanged(CalendarZoomMode newMode, CalendarZoomMode oldMode)
		{
			this.FormatContent();
		}
		// Recycling reuses the item for a new range. The date change handlers reformat the
		// content; other state flags are left for the caller to reset.
		internal virtual void Recycle(DateTime start, DateTime end)
		{
			this.SetValue(StartDatePropertyKey, start);
			this.SetValue(EndDatePropertyKey, end);
		}
		// Disabling always sets a local value. Re-enabling only clears it for recycled items, so
		// the inherited or coerced value can take effect again; a non-recycled item keeps its
		// state.
		internal void SetIsEnabled(bool isEnabled, bool isRecycled)
		{
			if (!isEnabled)
			{
				this.SetValue(UIElement.IsEnabledProperty, KnownBoxes.FalseBox);
			}
			else if (isRecycled && !this.IsEnabled)
			{
				this.ClearValue(UIElement.IsEnabledProperty);
				this.CoerceValue(UIElement.IsEnabledProperty);
			}
		}

		internal virtual void SetProviderBrushes()
		{
			CalendarResourceId itemBackgroundId;
			CalendarResourceId itemForegroundId;
			CalendarResourceId itemBorderId;
			CalendarResourceId itemInnerBorderId;

			// Brushes are left unchanged until the item is attached to a calendar that has a
			// resolved resource provider.
			CalendarBase calendar = CalendarBase.GetCalendar(this);
			if (null == calendar)
				return;

			CalendarResourceProvider provider = calendar.ResourceProviderResolved;

			if (null == provider)
				return;

			bool isToday = this.IsToday;
			bool isSelected = this.IsSelected;
			bool isSelectionActive = this.IsSelectionActive;
			bool isEnabled = this.IsEnabled;
			#region Compute Brush
			#region Set Background and foreground
			// Brush precedence runs selected, then mouse-over, then normal. Today always overrides
			// the border, disabled overrides the background and foreground, and leading or
			// trailing overrides only the foreground of enabled items.
			if (isSelected)
			{
				if (isSelectionActive)
				{
					itemBackgroundId = CalendarResourceId.SelectedFocusedItemBackgroundBrush;
					itemBorderId = CalendarResourceId.SelectedFocusedItemBorderBrush;
					itemForegroundId = CalendarResourceId.SelectedFocusedItemForegroundBrush;
					itemInnerBorderId = CalendarResourceId.SelectedFocusedItemInnerBorderBrush;
				}
				else
				{
					itemBackgroundId = CalendarResourceId.SelectedItemBackgroundBrush;
					itemBorderId = CalendarResourceId.SelectedItemBorderBrush;
					itemForegroundId = CalendarResourceId.SelectedItemForegroundBrush;
					itemInnerBorderId = CalendarResourceId.SelectedItemInnerBorderBrush;
				}
			}
			else
				if (InternalGetPropValue(PropFlags.IsMouseOver))
				{
					itemBackgroundId = CalendarResourceId.MouseOverItemBackgroundBrush;
					itemBorderId = CalendarResourceId.MouseOverItemBorderBrush;
					itemForegroundId = CalendarResourceId.MouseOverItemForegroundBrush;
					itemInnerBorderId = CalendarResourceId.MouseOverItemInnerBorderBrush;
				}
				else
				{
					itemBackgroundId = CalendarResourceId.ItemBackgroundBrush;
					itemBorderId = CalendarResourceId.ItemBorderBrush;
					itemForegroundId = CalendarResourceId.ItemForegroundBrush;
					itemInnerBorderId = CalendarResourceId.ItemInnerBorderBrush;

					// The today background and foreground apply only to unselected items that the
					// mouse is not over. Because this branch is already unselected, the inner
					// isSelected test is always true here.
					if (isToday)
					{
						itemBackgroundId = CalendarResourceId.TodayBackgroundBrush;
						if (!isSelected)
						{
							if (isEnabled)
								itemForegroundId = CalendarResourceId.TodayForegroundBrush;
						}
					}
				}
			#endregion
			#region Set Border
			// This runs after the selection branches, so a selected item that is today still shows
			// the today border and the plain inner border.
			if (isToday)
			{
				itemBorderId = CalendarResourceId.TodayBorderBrush;
				itemInnerBorderId = CalendarResourceId.ItemInnerBorderBrush;
			}
			#endregion
			#region Adjust for IsEnabled and IsLeadingOrTrailingItem
			if (!isEnabled)
			{
				itemBackgroundId = CalendarResourceId.DisabledItemBackgroundBrush;
				itemForegroundId = CalendarResourceId.DisabledItemForegroundBrush;
			}
			else
				if (this.IsLeadingOrTrailingItem)
					itemForegroundId = CalendarResourceId.LeadingOrTrailingItemForegroundBrush;
			#endregion
			#endregion

			
			// A missing resource, or one that is not a Brush, leaves the property null rather than
			// keeping the previous brush.
			this.ComputedBackground = provider[itemBackgroundId] as Brush;
			this.ComputedBorderBrush = provider[itemBorderId] as Brush;
			this.ComputedForeground = provider[itemForegroundId] as Brush;
			this.ComputedInnerBorderBrush = provider[itemInnerBorderId] as Brush;
		}

		#endregion //Internal/Private

		#region Protected
		/// <summary>
		/// Transitions to the appropriate visual states.
		/// </summary>
		protected virtual void SetVisualState(bool useTransitions)
		{
			if (!this.IsEnabled)
				VisualStateManager.GoToState(this, "Disabled", useTransitions);
			else
				if (InternalGetPropValue(PropFlags.IsMouseOver))
					VisualStateUtilities.GoToState(this, useTransitions, "MouseOver", "Normal");
				else
					VisualStateManager.GoToState(this, "Normal", useTransitions);

			DependencyObject thisScope;
			// A grouped item resolves its calendar through its group; an item without a group
			// looks up from itself.
			if (null == this._group)
				thisScope = this;
			else
				thisScope = this._group;

			CalendarBase calendar = CalendarBase.GetCalendar(thisScope);

			// The item shows as focused only when it is the active item and keyboard focus is
			// somewhere in the calendar, not merely on this item.
			bool isFocused = null != calendar && this.IsActive && calendar.IsKeyboardFocusWithin;

			if (isFocused)
				VisualStateUtilities.GoToState(this, useTransitions, "Focused", "Unfocused");
			else
				VisualStateManager.GoToState(this, "Unfocused", useTransitions);

			CalendarItemGroup.GoToCalendarState(this, useTransitions);

			if (this.IsSelected)
			{
				if (this.IsSelectionActive)
					VisualStateManager.GoToState(this, "Selected", useTransitions);
				else
					VisualStateManager.GoToState(this, "SelectedUnfocused", useTransitions);
			}
			else
				VisualStateManager.GoToState(this, "Unselected", useTransitions);

			if (this.IsActive)
				VisualStateManager.GoToState(this, "Active", useTransitions);
			else
				VisualStateManager.GoToState(this, "Inactive", useTransitions);

			if (this.IsToday)
				VisualStateManager.GoToState(this, "Today", useTransitions);
			else
				VisualStateManager.GoToState(this, "RegularDay", useTransitions);

			if (this.IsHighlighted)
				VisualStateManager.GoToState(this, "IsHighlighted", useTransitions);
			else
				VisualStateManager.GoToState(this, "IsNotHighlighted", useTransitions);

			if (this.IsLeadingOrTrailingItem)
				VisualStateManager.GoToState(this, "IsLeadingOrTrailing", useTransitions);
			else
				VisualStateManager.GoToState(this, "IsNotLeadingOrTrailing", useTransitions);

			// Brushes are recomputed after the states change so the computed properties match the
			// selection, today and mouse-over states just applied.
			this.SetProviderBrushes();
		}

		internal static void OnVisualStatePropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			CalendarItem item = target as CalendarItem;
			if (item != null)
				item.UpdateVisualStates();
		}

		// This is a 16-bit set. 0x1000 is not used. The low bits mirror dependency properties; the
		// high bits track mouse-over, initialization and deferred work.
		[Flags]
		internal enum PropFlags : ushort
		{
			ContainsSelectedDates			= 0x1,
			ContainsToday					= 0x2,
			IsActive						= 0x4,
			IsHighlighted					= 0x8,
			IsLeadingOrTrailingItem			= 0x10,
			IsSelected						= 0x20,
			IsSelectionActive				= 0x40,
			IsToday							= 0x80,
			IsWorkday						= 0x100,


			IsMouseOver						= 0x200,
			IsInitialized					= 0x400,
			HasVisualStateGroups			= 0x800,

			FormattedContentDirty			= 0x2000,
			IsInitializing					= 0x4000,
			VisualStateDirty				= 0x8000
		}

		/// <summary>
		/// Signals a change of the visual state on this control.
		/// </summary>
		protected internal void UpdateVisualStates()
		{
			// While initializing, only the dirty flag is set and no states are applied; once
			// initializing ends, the dirty flag is cleared and the states are applied with
			// transitions.
			bool isInitializing = this.InternalGetPropValue(PropFlags.IsInitializing);
			this.InternalSetPropValue(PropFlags.VisualStateDirty, isInitializing);

			if (!isInitializing)
				UpdateVisualStates(true);
		}

		/// <summary>
		/// Changes the appearance of the control
		/// </summary>
		protected void UpdateVisualStates(bool useTransitions)
		{
			// Without visual state groups in the template there are no states to go to, but the
			// computed brushes still have to be refreshed because templates may bind to them
			// directly.
			if (!this.InternalGetPropValue(PropFlags.HasVisualStateGroups))
			{
                this.SetProviderBrushes();
				return;
			}

			// Before the first template is applied, states are set without transitions so the item
			// does not animate from default values.
			if (!this.InternalGetPropValue(PropFlags.IsInitialized))
				useTransitions = false;

			this.SetVisualState(useTransitions);
		}

		#endregion //Protected

		#region Private
		private void FormatContent()
		{
			// Formatting is deferred while initializing or before a template has been applied; the
			// dirty flag records the pending work so it can be replayed later from
			// InternalSetPropValue or OnApplyTemplate.
			if (this.InternalGetPropValue(PropFlags.IsInitializing) || !this.InternalGetPropValue(PropFlags.IsInitialized))
			{
				this.InternalSetPropValue(PropFlags.FormattedContentDirty, true);
				return;
			}

			this.FormatContentImpl();
		}

		private void FormatContentImpl()
		{
			this.InternalSetPropValue(PropFlags.FormattedContentDirty, false);

			string format;
			bool needsEndDate = false;
			// The zoom mode picks the text. For example, in Days mode March 5 shows "5". In
			// Decades or Centuries mode, a range from 2010 to 2019 shows as "2010-" and "2019" on
			// two lines.
			switch (CalendarItemGroup.GetCurrentMode(this))
			{
				default:
				case CalendarZoomMode.Days:
					// The '%' makes "d" a custom day-of-month specifier rather than the standard
					// short date pattern.
					format = "{0:%d}";
					break;
				case CalendarZoomMode.Months:
					format = "{0:MMM}";
					break;
				case CalendarZoomMode.Years:
					format = "{0:yyyy}";
					break;
				case CalendarZoomMode.Decades:
				case CalendarZoomMode.Centuries:
					format = "{0:yyyy}-\n{1:yyyy}";
					needsEndDate = true;
					break;
			}

			if (needsEndDate)
				this.Content = string.Format(this.CalendarManager.DateTimeFormat, format, this.StartDate, this.EndDate);
			else
				this.Content = string.Format(this.CalendarManager.DateTimeFormat, format, this.StartDate);
		}

		// The class constructor registers this handler for IsEnabled, so it only ever receives
		// CalendarItem instances; the cast result is used without a null check for that reason.
		private static void OnIsEnabledPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			CalendarItem item = target as CalendarItem;
			item.UpdateVisualStates();
		}

		private static void OnIsFocusWithinChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The handler acts only on gaining focus: it makes this item's start date the
			// calendar's active date, and losing focus changes nothing.
			if (KnownBoxes.TrueBox.Equals(e.NewValue))
			{
				CalendarItem item = (CalendarItem)d;
				CalendarBase calendar = CalendarUtilities.GetCalendar(item);

				if (null != calendar)
					calendar.ActiveDate = item.StartDate;
			}
		}
		#endregion //Private
		#endregion //Methods

		#region Base Class Overrides

		#region OnApplyTemplate
		/// <summary>
		/// Builds the visual tree for this control when a new template is applied
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// This is evaluated on every template application because a replacement template may
			// add or remove visual state groups.
			this.InternalSetPropValue(PropFlags.HasVisualStateGroups, VisualStateUtilities.GetHasVisualStateGroups(this));

			// IsInitialized must be set before FormatContent, because FormatContent defers its
			// work while the flag is clear.
			this.InternalSetPropValue(PropFlags.IsInitialized, true);
			this.FormatContent();
			// Transitions are off for the first state application after a template so the item
			// appears directly in its current state.
			this.UpdateVisualStates(false);
		}
		#endregion //OnApplyTemplate	

		#region OnCreateAutomationPeer

		/// <summary>
		/// Creates <see cref="AutomationPeer"/> for the XamCalendarItem control.
		/// </summary>
		/// <returns><see cref="CalendarItemAutomationPeer"/>.</returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new CalendarItemAutomationPeer(this);
		}

		#endregion //OnCreateAutomationPeer	

		#region OnIsKeyboardFocusWithinChanged
		/// <summary>
		/// Gets invoked when IsKeyboardFocusWithin prop value changes.
		/// </summary>
		/// <param name="e">DependencyPropertyChangedEventArgs</param>
		protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnIsKeyboardFocusWithinChanged(e);

			this.UpdateVisualStates();
		}

		#endregion // OnIsKeyboardFocusWithinChanged

		#region OnInitialized

		/// <summary>
		/// Called by the base class when the element has completed the initialization.
		/// </summary>
		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);
		}

		#endregion // OnInitialized

		#region OnMouseEnter

		/// <summary>
		/// Called when the mouse enters this control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnter(MouseEventArgs e)
		{
			base.OnMouseEnter(e);

			this.InternalSetPropValue(PropFlags.IsMouseOver, true);
			this.UpdateVisualStates();
		}

		#endregion //OnMouseEnter	
    
		#region OnMouseLeave

		/// <summary>
		/// Called when the mouse leaves this control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(MouseEventArgs e)
		{
			base.OnMouseLeave(e);

			// Mouse-over is kept only in the flag set, not in a dependency property, so both the
			// brushes and the states read it from here.
			this.InternalSetPropValue(PropFlags.IsMouseOver, false);
			this.UpdateVisualStates();
		}

		#endregion //OnMouseLeave	
    
		#region ToString

		/// <summary>
		/// Returns a descriptive string for this item.
		/// </summary>
		/// <returns>A string that describes this item.</returns>
		public override string ToString()
		{
			// The date format comes from the calendar manager, so the string follows the group's
			// culture when there is one.
			return string.Format(this.CalendarManager.DateTimeFormat, "CalendarItem {0:d}-{1:d}", this.StartDate, this.EndDate);
		}
		#endregion //ToString	

		#endregion //Base Class Overrides

		#region ISelectableElement Members

		ISelectableItem ISelectableElement.SelectableItem
		{
			get { return this; }
		}

		#endregion

		#region ISelectableItem Members

		bool ISelectableItem.IsDraggable
		{
			get { return false; }
		}

		// Disabled items can be neither selected nor tabbed to.
		bool ISelectableItem.IsSelectable
		{
			get { return this.IsEnabled; }
		}

		bool ISelectableItem.IsSelected
		{
			get { return this.IsSelected; }
		}

		bool ISelectableItem.IsTabStop
		{
			get { return this.IsEnabled; }
		}

		#endregion

        #region IResourceProviderClient Members

        void IResourceProviderClient.OnResourcesChanged()
        {
            // A resource change only invalidates the measure here; the brushes are refreshed on
            // the next visual state update.
            this.InvalidateMeasure();
        }

        #endregion
    }
}
