/*
 * Declares internal contracts for selection, scrolling, calendar item areas and time ranges. A
 * selectable element exposes an ISelectableItem, and a filter maps each such item to a
 * SelectionStrategyBase. A calendar element is told of calendar changes, and an item area builds
 * and refreshes the calendar's items.
 */
using Synetors.Controls.Editors;
using Synetors.Controls.Editors.Primitives;

namespace Synetors.Controls.Primitives {
    internal interface ISelectableElement {
        ISelectableItem SelectableItem { get; }
    }

    internal interface ISelectableItem {
        bool IsSelected { get; }
        bool IsSelectable { get; }
        bool IsDraggable { get; }
        bool IsTabStop { get; }

    }

    /// <summary>
    /// Returns the SelectionStrategyBase to use for a given ISelectableItem, so the strategy can
    /// differ from item to item.
    /// </summary>
    internal interface ISelectionStrategyFilter {
        SelectionStrategyBase GetSelectionStrategyForItem(ISelectableItem item);
    }
}

namespace Synetors.Controls.Primitives {
    internal enum ScrollDirection {
        Increment,
        Decrement
    }

    internal enum ScrollOrientation {
        Both,
        Horizontal,
        Vertical,
        BasedOnDistance
    }

    /// <summary>
    /// Values run from Slowest (0) to Fastest (6), so a larger number means a faster named speed.
    /// </summary>
    internal enum ScrollSpeed {
        Slowest,
        Slower,
        Slow,
        Medium,
        Fast,
        Faster,
        Fastest
    }

    /// <summary>
    /// Default has value 0, so it is the default of this type.
    /// </summary>
    internal enum SelectionType {
        Default,
        None,
        Single,
        Extended,
        Range,
        ExtendedAutoDrag,
        SingleAutoDrag
    }
}

namespace Synetors.Controls.Editors.Primitives {
    internal interface ICalendarElement {
        void OnCalendarChanged(CalendarBase newValue, CalendarBase oldValue);
    }

    /// <summary>
    /// Items lists the CalendarItem objects. GetItem looks one up by DateTime and GetWeekNumber
    /// looks one up by int; all the other members return void.
    /// </summary>
    internal interface ICalendarItemArea {
        System.Collections.Generic.IList<CalendarItem> Items { get; }

        CalendarItem GetItem(System.DateTime date);

        CalendarWeekNumber GetWeekNumber(int weekNumber);

        void InitializeItems();

        void InitializeDaysOfWeek();

        void InitializeWeekNumbers();

        void InitializeFirstItemOffset();

        void InitializeRowColCount();

        void PrepareForAnimationAction(CalendarAnimation action);

        void PerformAnimationAction(CalendarAnimation action);

        void ReinitializeItems(CalendarItemChange change);
    }
}

namespace Synetors.Controls.Editors {
    internal enum TimeRangeKind {
        Time,
        TimeHeader,
        TimeHeaderWithDayContext,
        Day,
        DayViewMultiDayArea
    }

    internal interface ITimeRange {
        System.DateTime Start { get; }

        System.DateTime End { get; }
    }

    /// <summary>
    /// Adds a TimeRangeKind to the Start and End inherited from ITimeRange.
    /// </summary>
    internal interface ITimeRangePresenter : ITimeRange {
        TimeRangeKind Kind { get; }
    }
}
