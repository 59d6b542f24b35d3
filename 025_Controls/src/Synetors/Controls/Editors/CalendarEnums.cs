/*
 * Declares the public and internal enums that the calendar editor code shares: date selection
 * modes, zoom levels, a set of state bit flags, resource keys and themes, day-of-week header
 * formats, command kinds, animation kinds and change notifications. Most use short as the
 * underlying type, CalendarStates uses long, and the two with no declared type use int. The
 * internal CalendarAnimation and CalendarItemChange are the argument types of ICalendarItemArea's
 * animation and reinitialize methods.
 */
using System;

namespace Synetors.Controls.Editors {
    /// <summary>
    /// Extended is declared first, so it has value 0 and is what an unassigned field or
    /// default(CalendarDateSelectionMode) holds.
    /// </summary>
    public enum CalendarDateSelectionMode {
        Extended,
        None,
        SingleDate,
        Range
    }

    /// <summary>
    /// Each member is a distinct power of two, so states combine with bitwise OR and are tested
    /// with a mask or HasFlag; for example MinDateInView | RightToLeft is 1 | 4096 = 4097. Only
    /// bits 0 through 12 are used, well within the long underlying type.
    /// </summary>
    [Flags]
    public enum CalendarStates : long {
        MinDateInView = 1,
        MaxDateInView = 1 << 1,
        TodayIsEnabled = 1 << 2,
        ActiveDate = 1 << 3,
        CanZoomOutCalendarMode = 1 << 4,
        CanZoomInCalendarMode = 1 << 5,
        /// <summary>
        /// There is one flag for each of the five CalendarZoomMode values, Days through Centuries.
        /// </summary>
        CalendarModeDays = 1 << 6,
        CalendarModeMonths = 1 << 7,
        CalendarModeYears = 1 << 8,
        CalendarModeDecades = 1 << 9,
        CalendarModeCenturies = 1 << 10,
        MinCalendarMode = 1 << 11,
        RightToLeft = 1 << 12
    }

    public enum CalendarResourceId : short {
        CalendarBackgroundBrush,
		CalendarDayStyle,
		CalendarItemStyle,
        DayOfWeekBackgroundBrush,
        DayOfWeekForegroundBrush,
        DayOfWeekSeparatorBrush,
        DisabledDayOfWeekBackgroundBrush,
        DisabledDayOfWeekForegroundBrush,
        DisabledItemBackgroundBrush,
        DisabledItemForegroundBrush,
        DisabledGroupTitleBackgroundBrush,
        DisabledGroupTitleForegroundBrush,
        DisabledWeekNumberBackgroundBrush,
        DisabledWeekNumberForegroundBrush,
        GroupTitleBackgroundBrush,
        GroupTitleForegroundBrush,
        ItemBackgroundBrush,
        ItemBorderBrush,
        ItemCorderRadius,
        ItemForegroundBrush,
        ItemInnerBorderBrush,
        LeadingOrTrailingItemForegroundBrush,
        MouseOverGroupTitleBackgroundBrush,
        MouseOverGroupTitleForegroundBrush,
        MouseOverItemBackgroundBrush,
        MouseOverItemBorderBrush,
        MouseOverItemForegroundBrush,
        MouseOverItemInnerBorderBrush,
        ScrollNextRepeatButtonStyle,
        ScrollPreviousRepeatButtonStyle,
        SelectedFocusedItemBackgroundBrush,
        SelectedFocusedItemBorderBrush,
        SelectedFocusedItemForegroundBrush,
        SelectedFocusedItemInnerBorderBrush,
        SelectedItemBackgroundBrush,
        SelectedItemBorderBrush,
        SelectedItemForegroundBrush,
        SelectedItemInnerBorderBrush,
        TodayBackgroundBrush,
        TodayBorderBrush,
        TodayButtonStyle,
        TodayForegroundBrush,
        TodayInnerBorderBrush,
        WeekNumberBackgroundBrush,
        WeekNumberForegroundBrush
    }

    /// <summary>
    /// Generic has value 0, so it is the default of this type.
    /// </summary>
    public enum CalendarResourceSet : short {
        Generic,
        Office2010Blue,
        Office2010Black,
        Office2010Silver,
        Office2007Blue,
        Office2007Black,
        Office2007Silver,
        IGTheme
    }

    /// <summary>
    /// Values run from Days (0) to Centuries (4) in declaration order, so comparing the underlying
    /// numbers ranks the modes in that same order.
    /// </summary>
    public enum CalendarZoomMode : short {
        Days,
        Months,
        Years,
        Decades,
        Centuries
    }

    /// <summary>
    /// Passed to ICalendarItemArea.PrepareForAnimationAction and PerformAnimationAction.
    /// </summary>
    internal enum CalendarAnimation : short {
        Fade,
        Scroll,
        ZoomIn,
        ZoomOut
    }

    internal enum CalendarChange : short {
        WeekRuleChanged,
        WeekNumberVisibility,
        FirstDayOfWeekChanged,
        DaysOfWeekChanged,
        AllowableDatesChanged,
        DisabledDatesChanged,
        CalendarInfoChanged,
        ItemStyleChange,
        SelectionChanged,
        WorkdaysChanged,
        CurrentModeChanged,
        TodayChanged,
        IsSelectionActiveChanged,
        ReferenceDateChanged,
        Resources
    }

    public enum DayOfWeekHeaderFormat {
        SingleCharacter,
        TwoCharacters,
        Abbreviated,
        Full
    }

    public enum CalendarCommandType : short {
        ActivateDate,
        ActivateSelectedDate,
        FirstItemOfFirstGroup,
        FirstItemOfGroup,
        LastItemOfGroup,
        LastItemOfLastGroup,
        NextGroup,
        NextItem,
        NextItemRow,
        PreviousGroup,
        PreviousItem,
        PreviousItemRow,
        ScrollNextGroup,
        ScrollNextGroups,
        ScrollPreviousGroup,
        ScrollPreviousGroups,
        ScrollToDate,
        Today,
        ToggleActiveDateSelection,
        ZoomOutCalendarMode,
        ZoomInCalendarMode
    }

    /// <summary>
    /// Passed to ICalendarItemArea.ReinitializeItems to name what changed for the items. Several
    /// members, such as Today, IsSelectionActive and Resources, correspond to entries in
    /// CalendarChange.
    /// </summary>
    internal enum CalendarItemChange : short {
        Style,
        Enabled,
        Selection,
        Today,
        IsSelectionActive,
        Resources
    }
}
