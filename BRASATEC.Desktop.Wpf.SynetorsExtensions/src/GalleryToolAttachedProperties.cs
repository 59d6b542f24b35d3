/*
 * Lets XAML fill a gallery tool's items and groups from bound collections through two attached
 * properties. Each property's change callback checks that the target is a GalleryTool, then copies
 * the new collection's elements into the tool's own Items or Groups collection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Synetors.Windows.Ribbon;

namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    /// <summary>
    /// Binds XamGalleryTool items to a collection.
    /// </summary>
    /// <remarks>
    /// See https://stackoverflow.com/a/25846165/233484
    /// </remarks>
    [ExcludeFromCodeCoverage]
    public class GalleryToolAttachedProperties
    {
        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.RegisterAttached(
                "Items",
                typeof(IEnumerable<GalleryItem>),
                typeof(GalleryToolAttachedProperties),
                new UIPropertyMetadata(null, new PropertyChangedCallback(OnItemsPropertyChanged)));

        public static IEnumerable<GalleryItem> GetItems(DependencyObject obj)
        {
            return (IEnumerable<GalleryItem>)obj.GetValue(ItemsProperty);
        }

        public static void SetItems(DependencyObject obj, IEnumerable<GalleryItem> value)
        {
            obj.SetValue(ItemsProperty, value);
        }

        /// <summary>
        /// Throws ArgumentException when attached to anything but a GalleryTool. Elements are
        /// appended to what the tool already holds, so assigning a second collection adds to the
        /// first instead of replacing it, and a null value adds nothing. Elements added to the
        /// bound collection later are not picked up, since only a change of the property value
        /// triggers the copy.
        /// </summary>
        private static void OnItemsPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var galleryTool = obj as GalleryTool ??
              throw new ArgumentException("Items can only be set on a GalleryTool.");

            if (e.NewValue is IEnumerable<GalleryItem> items)
            {
                galleryTool.Items.AddRange(items);
            }
        }

        public static readonly DependencyProperty GroupsProperty =
            DependencyProperty.RegisterAttached(
                "Groups",
                typeof(IEnumerable<GalleryItemGroup>),
                typeof(GalleryToolAttachedProperties),
                new UIPropertyMetadata(null, new PropertyChangedCallback(OnGroupsPropertyChanged)));

        public static IEnumerable<GalleryItemGroup> GetGroups(DependencyObject obj)
        {
            return (IEnumerable<GalleryItemGroup>)obj.GetValue(GroupsProperty);
        }

        public static void SetGroups(DependencyObject obj, IEnumerable<GalleryItemGroup> value)
        {
            obj.SetValue(GroupsProperty, value);
        }

        /// <summary>
        /// Follows the same rules as OnItemsPropertyChanged, except that groups are added one at a
        /// time with Add.
        /// </summary>
        private static void OnGroupsPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var galleryTool = obj as GalleryTool ??
              throw new ArgumentException("Groups can only be set on a GalleryTool.");

            if (e.NewValue is IEnumerable<GalleryItemGroup> items)
            {
                foreach (var item in items)
                {
                    galleryTool.Groups.Add(item);
                }
            }
        }
    }
}
