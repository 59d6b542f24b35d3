using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Represents an ordered collection of <see cref="MapLayer"/> objects.
    /// </summary>
    public class MapLayerCollection : ObservableCollection<MapLayer>
    {
        /// <summary>
        /// Gets the <see cref="MapLayer"/> with the specified <see cref="MapLayer.LayerName"/> property value.
        /// </summary>
        /// <param name="name">The value of the <see cref="MapLayer.LayerName"/> property of the layer to retrieve.</param>
        /// <returns>
        /// The <see cref="MapLayer"/> whose <see cref="MapLayer.LayerName"/> property value matches the specified value,
        /// if the specified value is found; otherwise, null.
        /// </returns>
        public MapLayer this[string name]
        {
            get
            {
                // The first layer in collection order wins. A null name finds the first layer
                // whose LayerName is null.
                foreach (MapLayer layer in this)
                    if ((null == name && null == layer.LayerName ) || (null != name && name.Equals(layer.LayerName)))
                        return layer;
                return null;
            }
        }

        #region FindName
        /// <summary>
        /// Returns the <see cref="MapLayer"/> objects whose <see cref="MapLayer.LayerName"/>
        /// properties match the specified name.
        /// </summary>
        /// <param name="name">The name of the layers to retrieve.</param>
        /// <returns>
        /// A collection of <see cref="MapLayer"/> objects whose <see cref="MapLayer.LayerName"/>
        /// properties match the specified value.
        /// </returns>
        /// <remarks>
        /// <para class="body">
        /// Multiple layers may have the same name, in which case using the
        /// <see cref="this">indexer</see> would only return one of them.  This method returns
        /// them all.  To find a single layer, use the indexer.
        /// </para>
        /// </remarks>
        /// <example>
        /// <para class="body">
        /// The following example fades the brushes of features in layers named &quot;Airports&quot;
        /// and &quot;Cities&quot; within a list of layers.
        /// </para>
        /// <code>
        /// layers.FindName("Airports")
        ///     .Union(layers.FindName("Cities"))
        ///     .UsingBrushes()
        ///     .UsingBrushes()
        ///     .ToList()
        ///     .ForEach(b => {
        ///         System.Windows.Media.Animation.Storyboard sb = new System.Windows.Media.Animation.Storyboard();
        ///         System.Windows.Media.Animation.DoubleAnimation da = new System.Windows.Media.Animation.DoubleAnimation();
        ///         da.Duration = System.Windows.Media.Animation.Duration.Automatic;
        ///         da.Completed += (s, ce) => { b.Opacity = 1; };
        ///         da.From = 1;
        ///         da.To = 0;
        ///         System.Windows.Media.Animation.Storyboard.SetTarget(da, b);
        ///         System.Windows.Media.Animation.Storyboard.SetTargetProperty(da, new PropertyPath(FrameworkElement.OpacityProperty));
        ///         sb.Children.Add(da);
        ///         sb.RepeatBehavior = System.Windows.Media.Animation.RepeatBehavior.Forever;
        ///         sb.Begin();
        ///     });
        /// </code>
        /// </example>
        public IEnumerable<MapLayer> FindName(string name)
        {
            // A null name yields nothing here, unlike the indexer, which treats null as a name to
            // look for.
            if (null != name)
            {
                foreach (MapLayer layer in this)
                {
                    if (name.Equals(layer.LayerName))
                    {
                        yield return layer;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the <see cref="MapLayer"/> objects whose <see cref="MapLayer.LayerName"/>
        /// properties match the specified regular expression pattern.
        /// </summary>
        /// <param name="pattern">The regular expression pattern that the name must match.</param>
        /// <returns>
        /// A collection of <see cref="MapLayer"/> objects whose <see cref="MapLayer.LayerName"/>
        /// properties match the specified pattern.
        /// </returns>
        public IEnumerable<MapLayer> FindName(Regex pattern)
        {
            if (null != pattern)
            {
                foreach (MapLayer layer in this)
                {
                    // Layers with no name are skipped before matching, so IsMatch is never called
                    // with null.
                    if (null != layer.LayerName && pattern.IsMatch(layer.LayerName))
                    {
                        yield return layer;
                    }
                }
            }
        }
        #endregion // FindName

        /// <summary>
        /// Null and empty names are exempt, so any number of unnamed layers may coexist. A layer is
        /// not a duplicate of itself, which lets a layer that is already in the collection re-check
        /// its own name.
        /// </summary>
        internal void ThrowIfLayerNameIsDuplicated(MapLayer layer, string layerName)
        {
            if (String.IsNullOrEmpty(layerName))
                return;
            // The indexer returns only the first match. This check is enough only while the
            // collection holds no two layers with the same name.
            MapLayer existing = this[layerName];
            if (null != existing && existing != layer)
                throw new ArgumentException(string.Format(SR.GetString("Exception_LayerNameExists"), layerName));
        }

        /// <summary>
        /// Inserts an item to this collection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="item">The <see cref="MapLayer"/> object to insert.</param>
        protected override void InsertItem(int index, MapLayer item)
        {
            // The check runs before the base insert, so a rejected layer never enters the
            // collection and no change notification is raised.
            this.ThrowIfLayerNameIsDuplicated(item, item.LayerName);
            base.InsertItem(index, item);
        }
    }
}
