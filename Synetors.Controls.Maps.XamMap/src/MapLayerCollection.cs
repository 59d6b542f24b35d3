using System.Collections.Generic;
using System.Collections.ObjectModel;
using System;
using System.Text.RegularExpressions;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// A collection of <see cref="MapLayer"/> objects.
    /// </summary>
    public class MapLayerCollection : ObservableCollection<MapLayer>
    {
        /// <summary>
        /// Gets the <see cref="MapLayer" /> object in the Map Layer Collection with the given LayerName.
        /// </summary>
        /// <param name="name">The name. This can be null to match layers whose LayerName property is null.</param>
        /// <returns>The <see cref="MapLayer" /> with the given name. If no such layer is found, this returns null.</returns>
        public MapLayer this[string name]
        {
            get
            {
                // Returns the first layer in collection order; later layers with the same name are
                // never returned by this indexer.
                foreach(MapLayer layer in this)
                {
                    // A null name matches only layers whose LayerName is null. Comparison is
                    // ordinal and case-sensitive.
                    if ((name == null && layer.LayerName == null) 
                        || (name != null && name.Equals(layer.LayerName)))
                    {
                        return layer;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Returns an <see cref="System.Collections.Generic.IEnumerable{T}"/> for the layers in this collection whose LayerName properties equal the given input.
        /// </summary>
        /// <param name="name">The name to match. If this is null, no layers are returned.</param>
        /// <returns>An enumerator of the <see cref="MapLayer"/> objects matching the input name.</returns>
        public IEnumerable<MapLayer> FindName(string name)
        {
            // Unlike the indexer, a null name yields no layers, even if some layers have a null
            // LayerName.
            if (name != null)
            {
                foreach (MapLayer layer in this)
                {
                    if (name.Equals(layer.LayerName))
                    {
                        yield return layer;
                    }
                }
            }

            yield break;
        }

        /// <summary>
        /// Returns an <see cref="System.Collections.Generic.IEnumerable{T}"/> for the layers in this collection whose LayerName properties match the given pattern.
        /// </summary>
        /// <param name="pattern">The pattern is a <see cref="System.Text.RegularExpressions.Regex"/> expression.</param>
        /// <returns>An enumerator of the <see cref="MapLayer"/> objects matching the input pattern.</returns>
        public IEnumerable<MapLayer> FindName(Regex pattern)
        {
            if (pattern != null)
            {
                foreach (MapLayer layer in this)
                {
                    // Layers with a null LayerName are skipped before the regex runs.
                    if (layer.LayerName != null && pattern.IsMatch(layer.LayerName))
                    {
                        yield return layer;
                    }
                }
            }

            yield break;
        }

        /// <summary>
        /// Null or empty names are exempt, so any number of layers may share them. Finding the same
        /// layer instance under the name is not a conflict, so a layer can be checked against its
        /// own name.
        /// </summary>
        internal void ThrowIfLayerNameIsDuplicated(MapLayer layer, string layerName)
        {
            if (!string.IsNullOrEmpty(layerName))
            {
                var m = this[layerName];

                if (m != null && m != layer)
                {
                    throw new ArgumentException(string.Format(SR.GetString("Exception_LayerNameExists"), layerName));
                }
            }
        }

        protected override void InsertItem(int index, MapLayer item)
        {
            // The check runs before the base insert, so a throw leaves the collection and its
            // change notifications untouched.
            ThrowIfLayerNameIsDuplicated(item, item.LayerName);

            base.InsertItem(index, item);
        }
    }
}
