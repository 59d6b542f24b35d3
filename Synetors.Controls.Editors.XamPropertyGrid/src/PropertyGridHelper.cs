using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Controls;
namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Kinds of brushes that can be edited.
    /// </summary>
    public enum BrushType
    {
        /// <summary>
        /// No brush.
        /// </summary>
        None,
        /// <summary>
        /// A solid color brush.
        /// </summary>
        Solid,
        /// <summary>
        /// A linear gradient brush.
        /// </summary>
        LinearGradient,
        /// <summary>
        /// A radial gradient brush.
        /// </summary>
        RadialGradient
    }

    /// <summary>
    /// Formats in which a color can be represented.
    /// </summary>
    public enum ColorFormat
    {
        /// <summary>
        /// Red, green and blue components.
        /// </summary>
        RGB,
        /// <summary>
        /// Hue, saturation and lightness components.
        /// </summary>
        HSL,
        /// <summary>
        /// Cyan, magenta, yellow and key components.
        /// </summary>
        CMYK
    }

    /// <summary>
    /// Property kinds used for determining animations.
    /// </summary>
    internal enum PropertyKindEnum
    {
        /// <summary>
        /// Use for strings, integers, and enums.
        /// </summary>
        DirectlyEditable,
        /// <summary>
        /// Use for editable objects which have child properties.
        /// </summary>
        ExpandableObject,
        /// <summary>
        /// Use for entire lists and objects, which implement the IList, ICollection, IEnumerable interfaces.
        /// </summary>
        List
    }

    /// <summary>
    /// Enum used to indicate the current value of the selected item and the available options in the PropertyGrid.
    /// </summary>
    [Flags]
    public enum PropertyGridStates : long
    {
        /// <summary>
        /// Is set when there is a selected item.
        /// </summary>
        HasSelectedItem = 0x1,

        /// <summary>
        /// Is set when the selected item is an expandable item.
        /// </summary>
        SelectedItemIsExpandable = 0x2,

        /// <summary>
        /// Is set when the selected item is not an expandable item, such as the selected item of a simple property.
        /// </summary>
        SelectedItemIsNotExpandable = 0x4,

        /// <summary>
        /// Is set when the selected item is an expanded expandable item.
        /// </summary>
        SelectedItemIsExpanded = 0x8,

        /// <summary>
        /// Is set when the selected item is a collapsed expandable item.
        /// </summary>
        SelectedItemIsCollapsed = 0x10,

        /// <summary>
        /// Is set when the selected item an item that represents a property (category items etc. not applicable).
        /// </summary>
        SelectedItemIsProperty = 0x20,

        /// <summary>
        /// Is set when the selected item an item that represents a category.
        /// </summary>
        SelectedItemIsCategory = 0x40,

        /// <summary>
        /// Is set when the selected item a property which has a built-in editor, such as a string or an integer property for which the default inline editor is present.
        /// </summary>
        SelectedPropertyIsDirectlyEditable = 0x80,

        /// <summary>
        /// Is set when the selected item a property and is currently in edit mode.
        /// </summary>
        SelectedPropertyIsInEditMode = 0x100,

        /// <summary>
        /// Is set when the selected item a property and is currently not in edit mode.
        /// </summary>
        SelectedPropertyIsNotInEditMode = 0x200,

        /// <summary>
        /// Is set when there are any items displayed in the property area region of the grid.
        /// </summary>
        HasDisplayableItems = 0x400,

        /// <summary>
        /// Is set when the filter area is visible.
        /// </summary>
        FilterAreaIsVisible = 0x800,

        /// <summary>
        /// Is set when any state is true.
        /// </summary>
        All = 0xFFFFffff
    }

    /// <summary>
    /// Enum used to specify the command types used in commands to execute on the grid's state.
    /// </summary>
    public enum PropertyGridCommandType
    {
        /// <summary>
        /// Add an entry to a list or collection based on a selected list item.
        /// </summary>
        AddListEntry,
        /// <summary>
        /// Remove an entry from a list collection based on the selected property.
        /// </summary>
        RemoveListEntry,
        /// <summary>
        /// Set a property's value to null.
        /// </summary>
        ResetPropertyValue,
        /// <summary>
        /// Select the next property, category or expandable item (when vertical orientation is set) or next property (when horizontal layout is set).
        /// </summary>
        SelectNextItem,
        /// <summary>
        /// Select the previous property category or expandable item (when vertical orientation is set) or previous property (when horizontal layout is set).
        /// </summary>
        SelectPreviousItem,
        /// <summary>
        /// Expand the selected item if the selected item is an expandable item.
        /// </summary>
        ExpandSelectedItem,
        /// <summary>
        /// Collapse the selected item if the selected item is an expanded expandable item.
        /// </summary>
        CollapseSelectedItem,
        /// <summary>
        /// Toggles the state of the selected item between expanded or collapsed state respectively.
        /// </summary>
        ToggleSelectedItemExpandedState,
        /// <summary>
        /// Enter edit mode on the currently selected property.
        /// </summary>
        EnterEditMode,
        /// <summary>
        /// Exit edit mode on the currently selected property.
        /// </summary>
        ExitEditMode,
        /// <summary>
        /// Sort the property grid by category.
        /// </summary>
        SortByCategory,
        /// <summary>
        /// Sort the property grid alphabetically.
        /// </summary>
        SortAlphabetically,
        /// <summary>
        /// Toggle the property sorting of the property grid.
        /// </summary>
        ToggleSortType,
        /// <summary>
        /// Clears the current filter expression.
        /// </summary>
        ClearFilterText,
        /// <summary>
        /// Toggle focus between the property grid's filter and property grid's property area region.
        /// </summary>
        ToggleFilterAreaFocus,
        /// <summary>
        /// Move to the home position of the property area.
        /// </summary>
        MoveToHome,
        /// <summary>
        /// Move to the end of the property area.
        /// </summary>
        MoveToEnd,
        /// <summary>
        /// Scroll the property area up by a single item.
        /// </summary>
        ScrollLineUp,
        /// <summary>
        /// Scroll the property area down by a single item.
        /// </summary>
        ScrollLineDown,
        /// <summary>
        /// Scroll the property area up by an amount of items equal to the number of currently visible items in the property area.
        /// </summary>
        ScrollPageUp,
        /// <summary>
        /// Scroll the property area down by an amount of items equal to the number of currently visible items in the property area.
        /// </summary>
        ScrollPageDown,
        /// <summary>
        /// Creates a default instance of the type belonging to the selected property's value. Applys to only to UITypeConverters based types.
        /// </summary>
        CreateExpandableObject,
        /// <summary>
        /// Opens the Options menu.
        /// </summary>
        ShowOptionsMenu
    }

    /// <summary>
    /// Filter options for filter operands used in the FilterExpression of the PropertyGrid.
    /// </summary>
    public enum PropertyGridFilterOperandSource
    {
        /// <summary>
        /// Use the name of the category (if applicable).
        /// </summary>
        CategoryName,
        /// <summary>
        /// Use the description of the property (if applicable).
        /// </summary>
        Description,
        /// <summary>
        /// Use the property's name.
        /// </summary>
        PropertyName,
        /// <summary>
        /// Use the property's display name.
        /// </summary>
        DisplayName
    }


    /// <summary>
    /// Tells whether a grid item stands for a property or for a category heading.
    /// </summary>
    internal enum ItemType
    {
        /// <summary>
        /// As the first member with no explicit value, Property is zero and is therefore the
        /// default of an uninitialised ItemType field.
        /// </summary>
        Property,
        Category
    }

    /// <summary>
    /// Flags with one distinct bit per member, so a type may carry several kinds at once; List |
    /// Collection | Enumerable is 0x1 | 0x2 | 0x4 = 0x7. No member has the value zero, so a zero
    /// value matches none of them.
    /// </summary>
    [Flags]
    internal enum ListType
    {
        /// <summary>
        /// Single bits must stay distinct powers of two, or combined values can no longer be split
        /// back into their members.
        /// </summary>
        List = 0x1,
        Collection = 0x2,
        /// <summary>
        /// Enumerable is the highest bit in use; a new kind would take 0x8.
        /// </summary>
        Enumerable = 0x4
    }
}
