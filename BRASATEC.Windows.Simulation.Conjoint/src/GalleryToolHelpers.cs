/*
 * Defines an attached "Items" property for XAML. When it is set on a GalleryTool to an
 * ObservableCollection of GalleryItem, the change handler appends those items to the tool's own
 * Items, and GetItems and SetItems are the accessors that bindings and markup call.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Synetors.Windows.Ribbon;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal static class GalleryToolHelpers
    {
        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.RegisterAttached(
                "Items",
                typeof(ObservableCollection<GalleryItem>),
                typeof(GalleryToolHelpers),
                new UIPropertyMetadata(null, OnItemsPropertyChanged));

        public static ObservableCollection<GalleryItem> GetItems(DependencyObject obj)
        {
            return (ObservableCollection<GalleryItem>)obj.GetValue(ItemsProperty);
        }

        public static void SetItems(DependencyObject obj, ObservableCollection<GalleryItem> value)
        {
            obj.SetValue(ItemsProperty, value);
        }

        /// <summary>
        /// Runs only when the property value changes. It ignores targets that are not GalleryTool
        /// and null or mistyped values, leaves items that were appended earlier in place, and does
        /// not copy later edits made inside the collection.
        /// </summary>
        private static void OnItemsPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            GalleryTool galleryTool;
            if ((galleryTool = obj as GalleryTool) != null)
            {
                ObservableCollection<GalleryItem> itemsToAdd;
                if ((itemsToAdd = e.NewValue as ObservableCollection<GalleryItem>) != null)
                {
                    galleryTool.Items.AddRange(itemsToAdd);
                }
            }
        }
    }
}
