/*
 * Registers an attached property that stores a ModifyCollectionInfo on any DependencyObject, with
 * the usual Get and Set accessors.
 */
using System.Windows;

namespace Synetors.Controls.Grids
{
    internal static class PivotCollectionModifier
    {
		public static ModifyCollectionInfo GetCollectionInfo(DependencyObject obj)
        {
            // Returns null when nothing was set, since the property is registered without
            // metadata.
            return (ModifyCollectionInfo)obj.GetValue(CollectionInfoProperty);
        }

        public static void SetCollectionInfo(DependencyObject obj, ModifyCollectionInfo value)
        {
            obj.SetValue(CollectionInfoProperty, value);
        }

        /// <summary>
        /// Identifies the <see cref="GetCollectionInfo"/> property.
        /// </summary>
        public static readonly DependencyProperty CollectionInfoProperty = 
			DependencyProperty.RegisterAttached("CollectionInfo", 
				typeof(ModifyCollectionInfo), 
				typeof(PivotCollectionModifier), 
				null);

    }
}
