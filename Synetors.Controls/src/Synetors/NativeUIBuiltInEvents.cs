/*
 * Internal enum naming the events used by INativeUIElementBridge.AddHandler and RemoveHandler and
 * by INativeUIWindowBridge listeners. Its values are implicit, so inserting a member shifts the
 * value of every member after it.
 */
namespace Synetors;

internal enum NativeUIBuiltInEvents
{
    Changing,
    Clicked,
    Change,
    SelectedValueChanged,
    ValueChanged,
    Opened,
    Closed,
    MouseEnter,
    MouseLeave,
    MouseDown,
    ContentRefreshed,
    DrillDownRequested,
    DrillUpRequested,
    GotFocus,
    LostFocus,
    SizeChanged,
    PositionChanged,
    OnCommand,
    ItemAdded,
    ItemRemoved,
    LabelClicked,
    SelectedItemsChanged,
    IndexTypeChanged,
    SubMenuOpening,
    SubMenuClosing,
    SuffixClicked,
    KeysCleared,
    CompositionEnd,
    KeyDown,
    MeasuringContent
}
