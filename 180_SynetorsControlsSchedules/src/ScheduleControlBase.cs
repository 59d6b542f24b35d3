/*
 * Declares private and internal nested types for the schedule control: a scroll info provider for
 * the calendar group resizer host, an enumeration of calendar group sources, a bit-flag set of
 * pending state and UI changes, and indices for template values. The resizer host forwards scroll
 * queries to the owning control, and the flags combine into two masks that keep data state changes
 * apart from UI updates.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Windows.Automation;
using Synetors.Controls.Events;
using Synetors.Controls.Interactions;
using Synetors.Controls.Primitives;
using Synetors.Controls.Schedules.Primitives;
using Synetors.Windows.Helpers;

#pragma warning disable 1591

namespace Synetors.Controls.Schedules
{
	#region ScheduleControlBase Class

	/// <summary>
	/// A base implementation of an <see cref="UIElement"/> containing a schedule and its associated UI elements.
	/// </summary>
	[TemplatePart(Name = "RootPanel", Type = typeof(System.Windows.Controls.Grid))]
	[TemplatePart(Name = "GroupHeadersPanel", Type = typeof(ScheduleStackPanel))]
	[TemplatePart(Name = "GroupsPanel", Type = typeof(ScheduleStackPanel))]
	[TemplatePart( Name = "TimeslotGroupScrollBar", Type=typeof( ScrollBar ) )]	
	[TemplateVisualState( Name = "NoError", GroupName = "ErrorStates" )]
	[TemplateVisualState( Name = "Error", GroupName = "ErrorStates" )]
	public abstract partial class ScheduleControlBase : Control, IScheduleControl, Synetors.ICommandTarget, ISelectedActivityCollectionOwner
	{
		#region CalendarGroupResizerHost Class
		private partial class CalendarGroupResizerHost : IResizerBarHost, IScrollInfoProvider
		{
			#region IScrollInfoProvider Members

			/// <summary>
			/// Returns the owning control's merged calendar group scroll info instead of keeping
			/// its own, so the resizer and the control read one shared scroll state.
			/// </summary>
			ScrollInfo IScrollInfoProvider.ScrollInfo { get { return _control.CalendarGroupMergedScrollInfo; } }
			

			#endregion // IScrollInfoProvider Members
		}
		#endregion //CalendarGroupResizerHost Class

		#region CalendarGroupsProvider Enumeration

		/// <summary>
		/// Records which source the calendar groups come from; None is the enum's default value of
		/// zero.
		/// </summary>
		private enum CalendarGroupsProvider
		{
			None,
			ControlGroups,
			DataManagerGroups,
			CurrentUser
		}

		#endregion //CalendarGroupsProvider Enumeration

		#region InternalFlags Enumeration

		/// <summary>
		/// Each member is a distinct single bit, so several can be held in one long value and
		/// tested with bitwise AND.
		/// </summary>
		[Flags]
		private enum InternalFlags : long
		{
			SelectedTimeRangeChanged = 0x01,
			CalendarGroupsChanged = 0x02,
			DataManagerChanged = 0x04,
			VisibleDatesChanged = 0x08,
			CurrentDateChanged = 0x10,
			CalendarGroupsResolvedChanged = 0x20,
			SupportedActivityTypes = 0x40,
			ActiveCalendarOrGroup = 0x80,

			MergedScrollInfosChanged = 0x1000,

			TimeslotPanelExtents = 0x2000,
			ActivitySelectionChanged = 0x4000,

			NotifyPanelVisibleDateChange = 0x8000,
			NotifyCurrentUserChange = 0x10000,

			ClickToAddEnabledChange = 0x20000,
			OfficeEmulationModeChange = 0x40000,

			/// <summary>
			/// These status bits belong to neither combined mask below.
			/// </summary>
			IsInitializing = 0x400000,
			IsVerifyingState = 0x800000,

			RestoreSelectedTimeRange = 0x1000000,

			InitializeTemplatePanel = 0x2000000,

			BrushVersionBindingRetryFailed = 0x4000000,

			IsAllDaySelection = 0x8000000,

			IsChangingCalendarViaMouse = 0x10000000,

			/// <summary>
			/// The OR of the eight state-change bits 0x01 through 0x80 gives 0xFF.
			/// </summary>
			AllVerifyStateFlags = ActiveCalendarOrGroup | CalendarGroupsChanged | CalendarGroupsResolvedChanged | CurrentDateChanged | DataManagerChanged |
				SelectedTimeRangeChanged | SupportedActivityTypes | VisibleDatesChanged,

			/// <summary>
			/// The OR of the six UI bits 0x2000, 0x4000, 0x8000, 0x10000, 0x20000 and 0x40000 gives
			/// 0x7E000. It shares no bit with AllVerifyStateFlags and leaves out
			/// MergedScrollInfosChanged (0x1000).
			/// </summary>
			AllVerifyUIStateFlags = ActivitySelectionChanged | NotifyCurrentUserChange | NotifyPanelVisibleDateChange | TimeslotPanelExtents |
				ClickToAddEnabledChange | OfficeEmulationModeChange

			
		}

		#endregion // InternalFlags Enumeration

		#region ScheduleControlTemplateValue Enumeration

		/// <summary>
		/// Defines the well known exposed values that can be used within the template.
		/// </summary>
		internal enum ScheduleControlTemplateValue
		{
			/// <summary>
			/// Indicates the height of a single line appointment.
			/// </summary>
			SingleLineApptHeight = 0,

			/// <summary>
			/// Indicates the height of the timeslot panel's more activity indicator.
			/// </summary>
			MoreActivityIndicatorHeight = 1
		}

		#endregion // ScheduleControlTemplateValue Enumeration
	}

	#endregion ScheduleControlBase Class
}
