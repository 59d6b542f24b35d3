// A compile-only stand-in for the Synetors context menu, grid and editors of the
// "schemas.synetors.com/xaml" namespace, written from the members that 014, 240 and their XAML use.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Synetors.Controls.Menus
{
    public class XamContextMenu : ContextMenu
    {
        public UIElement PlacementTargetResolved => PlacementTarget;

        /// <summary>
        /// This new event hides ContextMenu.Opened, and nothing in the stub raises it. Handlers
        /// added through a XamContextMenu reference therefore never run, while WPF still raises the
        /// base routed Opened event when the menu opens.
        /// </summary>
        public new event EventHandler<OpenedEventArgs> Opened;
    }

    public class XamMenuItem : MenuItem
    {
    }

    public class OpenedEventArgs : EventArgs
    {
    }

    public enum OpenMode { None, LeftClick, RightClick }

    public class ContextMenuManager : DependencyObject
    {
        public OpenMode OpenMode { get; set; }
        public XamContextMenu ContextMenu { get; set; }
    }

    public static class ContextMenuService
    {
        public static readonly DependencyProperty ManagerProperty = DependencyProperty.RegisterAttached(
            "Manager", typeof(ContextMenuManager), typeof(ContextMenuService));

        public static ContextMenuManager GetManager(DependencyObject target) => (ContextMenuManager)target.GetValue(ManagerProperty);

        public static void SetManager(DependencyObject target, ContextMenuManager value) => target.SetValue(ManagerProperty, value);
    }
}

namespace Synetors.Controls.Grids
{
    public enum RowSelectionType { None, Single, Multiple }

    public enum CellSelectionAction { SelectCell, SelectRow }

    public class SelectionSettings : DependencyObject
    {
        public RowSelectionType RowSelection { get; set; }
        public CellSelectionAction CellClickAction { get; set; }
        public ObservableCollection<Row> SelectedRows { get; } = new ObservableCollection<Row>();
    }

    public class Row
    {
        public int Index { get; set; }
        public object Data { get; set; }
    }

    public abstract class Column : DependencyObject
    {
        public string Key { get; set; }
        public string HeaderText { get; set; }
    }

    public class TextColumn : Column
    {
    }

    public class XamGrid : Control
    {
        public object ActiveItem { get; set; }
        public bool AutoGenerateColumns { get; set; } = true;
        public ObservableCollection<Column> Columns { get; } = new ObservableCollection<Column>();
        public SelectionSettings SelectionSettings { get; set; } = new SelectionSettings();
        public System.Collections.IEnumerable ItemsSource { get; set; }
        public ObservableCollection<Row> Rows { get; } = new ObservableCollection<Row>();

        public event EventHandler<CellClickedEventArgs> CellClicked;
    }

    public class CellClickedEventArgs : EventArgs
    {
    }
}

namespace Synetors.Controls.Editors
{
    public class XamMultiColumnComboEditor : Control
    {
        public ObservableCollection<ComboRow> Items { get; } = new ObservableCollection<ComboRow>();
        public int SelectedIndex { get; set; } = -1;
        public bool IsDropDownOpen { get; set; }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<System.ComponentModel.CancelEventArgs> DropDownClosing;
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        public System.Collections.IList AddedItems { get; } = new System.Collections.ArrayList();
    }

    public class ComboRow : DependencyObject
    {
        public object Data { get; set; }
        public bool IsFocused { get; set; }
    }
}

namespace Synetors.Controls.Editors.Primitives
{
    public class SpecializedTextBox : TextBox
    {
    }
}
