// A compile-only stand-in for the Synetors ribbon (ribbon window, tabs, groups, tools, galleries,
// application menu), written from the members that 013, 014, 240 and their XAML use. The tools
// derive from the WPF controls they look like; WPF does not run here.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;
using Synetors.Windows.Ribbon.Events;

[assembly: XmlnsDefinition("http://synetors.com/Ribbon", "Synetors.Windows.Ribbon")]

namespace Synetors.Windows.Ribbon
{
    public class XamRibbonWindow : Window
    {
    }

    public class RibbonWindowContentHost : ContentControl
    {
        public XamRibbon Ribbon { get; set; }
    }

    public class XamRibbon : Control
    {
        public ObservableCollection<RibbonTabItem> Tabs { get; } = new ObservableCollection<RibbonTabItem>();
        public ApplicationMenu2010 ApplicationMenu2010 { get; set; }
    }

    /// <summary>
    /// Because of this attribute, groups written inside the tab in XAML go to RibbonGroups rather
    /// than to the TabItem's Content, so the tab shows no content of its own.
    /// </summary>
    [ContentProperty(nameof(RibbonGroups))]
    public class RibbonTabItem : TabItem
    {
        public ObservableCollection<RibbonGroup> RibbonGroups { get; } = new ObservableCollection<RibbonGroup>();
    }

    [ContentProperty(nameof(Items))]
    public class RibbonGroup : ItemsControl
    {
        public string Caption { get; set; }
    }

    public class ApplicationMenu2010 : ItemsControl
    {
        public bool IsOpen { get; set; }
    }

    public class ApplicationMenu2010Item : HeaderedContentControl
    {
    }

    public class ButtonTool : Button
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(nameof(Caption), typeof(string), typeof(ButtonTool));

        public string Caption
        {
            get => (string)GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }
    }

    public class CheckBoxTool : CheckBox
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(nameof(Caption), typeof(string), typeof(CheckBoxTool));

        public string Caption
        {
            get => (string)GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }
    }

    /// <summary>
    /// A drop-down tool: a menu item whose items are the drop-down's content.
    /// </summary>
    public class MenuTool : MenuItem
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(nameof(Caption), typeof(string), typeof(MenuTool));

        public string Caption
        {
            get => (string)GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }

        /// <summary>
        /// IsOpen is the MenuItem's IsSubmenuOpen, so setting it opens or closes the drop-down the
        /// way WPF opens a submenu.
        /// </summary>
        public bool IsOpen
        {
            get => IsSubmenuOpen;
            set => IsSubmenuOpen = value;
        }

        public ImageSource SmallImage { get; set; }
        public ImageSource LargeImage { get; set; }
    }

    public class XamRibbonScreenTip : ToolTip
    {
    }

    [ContentProperty(nameof(Items))]
    public class GalleryTool : Control
    {
        public GalleryItemCollection Items { get; } = new GalleryItemCollection();
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(nameof(SelectedItem), typeof(GalleryItem), typeof(GalleryTool));

        public ObservableCollection<GalleryItemGroup> Groups { get; } = new ObservableCollection<GalleryItemGroup>();

        public GalleryItem SelectedItem
        {
            get => (GalleryItem)GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        /// <summary>
        /// Nothing in the stub raises ItemSelected, and setting SelectedItem changes no
        /// GalleryItem's IsSelected.
        /// </summary>
        public event EventHandler<GalleryItemEventArgs> ItemSelected;
    }

    public class GalleryItemCollection : ObservableCollection<GalleryItem>
    {
        public void AddRange(IEnumerable<GalleryItem> items)
        {
            foreach (var item in items)
                Add(item);
        }
    }

    public class GalleryItem : DependencyObject
    {
        public string Key { get; set; }
        public string Text { get; set; }
        public object Tag { get; set; }
        public bool IsSelected { get; set; }
    }

    public class GalleryItemGroup : DependencyObject
    {
        public string Title { get; set; }
        public ObservableCollection<string> ItemKeys { get; } = new ObservableCollection<string>();
    }
}

namespace Synetors.Windows.Ribbon.Events
{
    public class GalleryItemEventArgs : RoutedEventArgs
    {
        public GalleryItemEventArgs(GalleryTool galleryTool, GalleryItemGroup group, GalleryItem item)
        {
            GalleryTool = galleryTool;
            Group = group;
            Item = item;
        }

        public GalleryTool GalleryTool { get; }
        public GalleryItemGroup Group { get; }
        public GalleryItem Item { get; }
    }
}
