/*
 * Picks the layout object for each data item in an org chart and finds which collections on an
 * item supply its child nodes. There are two modes: when the chart has a non-empty NodeLayouts
 * collection, layouts form a tree matched by key at each depth; otherwise global layouts are
 * matched by type name. GetNodeLayout chooses a node's layout and sets its chart reference.
 * InitializeChildCollections then reads that layout and the node's data to register child item
 * sources.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Synetors.Controls.Maps
{
    internal class OrgChartNodeLayoutManager
    {
        internal OrgChartNodeLayoutManager(XamOrgChart orgChart)
        {
            if (orgChart == null)
                throw new ArgumentNullException();

            OrgChart = orgChart;

            // Maps a runtime type to its qualifying enumerable properties; it is filled once per
            // type, on the first non-hierarchical call for an item of that type.
            CachedEnumerablePropertiesByType = new Dictionary<Type, List<PropertyInfo>>();
        }

        private Dictionary<Type, List<PropertyInfo>> CachedEnumerablePropertiesByType { get; set; }

        private XamOrgChart OrgChart { get; set; }

        /// <summary>
        /// True only when NodeLayouts is non-null and has at least one entry; this switches both
        /// methods between keyed and type-name matching.
        /// </summary>
        private bool AreLayoutsHierarchical
        {
            get { return (OrgChart.NodeLayouts != null && OrgChart.NodeLayouts.Count > 0); }
        }

        internal void InitializeChildCollections(OrgChartNode node)
        {
            OrgChartNodeLayout currentNodeLayout = node.NodeLayout;
            object dataItem = node.Data;
            if (dataItem == null || currentNodeLayout == null)
                return;

            Type itemType = dataItem.GetType();

            if (AreLayoutsHierarchical)
            {
                OrgChartNodeLayoutCollection layouts = null;
                // Level 1 nodes read the chart's top-level layouts; deeper nodes read the layouts
                // nested in their own layout.
                if (node.Level == 1)
                    layouts = OrgChart.NodeLayouts;
                else if (node.NodeLayout != null)
                    layouts = currentNodeLayout.NodeLayouts;

                if (layouts != null)
                {
                    foreach (OrgChartNodeLayout layout in layouts)
                    {
                        if (layout.Key != null)
                        {
                            // Each layout's Key is read as a property name on the data item; a
                            // null or non-enumerable value adds no source.
                            FastReflectionHelper hlp = new FastReflectionHelper(false, layout.Key);
                            IEnumerable items = hlp.GetPropertyValue(dataItem) as IEnumerable;
                            if (items != null)
                                node.AddItemsSource(items, layout.Key);
                        }
                    }                 
                }
            }
            else
            {
                List<PropertyInfo> properties;
                PropertyInfo[] props;

                if (CachedEnumerablePropertiesByType.ContainsKey(itemType))
                {
                    properties = CachedEnumerablePropertiesByType[itemType];
                }
                else
                {
                    properties = new List<PropertyInfo>();
                    props = itemType.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);
                    var excludedProperties = new List<string>();
                    if (!string.IsNullOrEmpty(node.NodeLayout.ExcludeProperties))
                    {
                        // Splits on commas and spaces and drops empties, so "Tags, Notes" excludes
                        // the properties Tags and Notes.
                        excludedProperties = new List<string>(node.NodeLayout.ExcludeProperties.Split(new char[]{',', ' '}, StringSplitOptions.RemoveEmptyEntries));
                    }
                    foreach (PropertyInfo pi in props)
                    {
                        // Indexers are skipped, and string properties pass the IEnumerable test
                        // because string implements IEnumerable.
                        if (!excludedProperties.Contains(pi.Name) && typeof(IEnumerable).IsAssignableFrom(pi.PropertyType) && pi.GetIndexParameters().Length == 0)
                            properties.Add(pi);
                    }

                    CachedEnumerablePropertiesByType[itemType] = properties;
                }

                // With no global layouts, this mode adds no sources, even though the property list
                // is still cached.
                if (OrgChart.GlobalNodeLayouts != null)
                {
                    foreach (PropertyInfo pi in properties)
                    {
                        IEnumerable propValue = pi.GetValue(dataItem, null) as IEnumerable;
                        if (propValue != null)
                        {
                            // A collection becomes a source only if its item type resolves and a
                            // global layout targets that type's simple name; the property name is
                            // used as the source key.
                            Type itemTypeInCollection = Synetors.DataManagerBase.ResolveItemType(propValue);
                            if (itemTypeInCollection != null)
                            {
                                OrgChartNodeLayout layoutToApply = OrgChart.GlobalNodeLayouts.FromTargetTypeName(itemTypeInCollection.Name);
                                if (layoutToApply != null)
                                    node.AddItemsSource(propValue, pi.Name);
                            }
                        }
                    }
                }
            }

        }

        private OrgChartNodeLayout GetRootNodeLayout(object dataItem)
        {
            // The root's type is matched against global layouts only in non-hierarchical mode;
            // otherwise, or when nothing matches, RootNodeLayout is used.
            if (AreLayoutsHierarchical || OrgChart.GlobalNodeLayouts == null)
                return OrgChart.RootNodeLayout;
            
            //if we are in the root, if there were any global layouts specified
            OrgChartNodeLayout layout = OrgChart.GlobalNodeLayouts.FromTargetTypeName(dataItem.GetType().Name);
            if (layout == null)
                return OrgChart.RootNodeLayout;

            return layout;
        }
        /// <summary>
        /// Depth 0 returns the root layout. Depth 1 searches the chart's layouts, and deeper levels
        /// search the parent layout's children, by the name of the collection property the item
        /// came from. If no key matches, a global layout for the item's type is tried, and null is
        /// returned if there is none.
        /// </summary>
        internal OrgChartNodeLayout GetNodeLayout(object dataItem, OrgChartNodeLayout parentNodeLayout, int depth, 
            string parentCollectionPropertyName)
        {
            if (dataItem == null)
                return null;

            string targetType = dataItem.GetType().Name;
            OrgChartNodeLayoutCollection nodeLayouts = null;
            if (depth == 0)
            {
                OrgChartNodeLayout root = this.GetRootNodeLayout(dataItem);
                root.OrgChart = this.OrgChart;
                return root;
            }
            else if (depth == 1)
            {
                nodeLayouts = OrgChart.NodeLayouts;
            }
            else if (parentNodeLayout != null)
            {
                nodeLayouts = parentNodeLayout.NodeLayouts;
            }
            else
                return null;

            if (nodeLayouts != null)
            {
                OrgChartNodeLayout childNodeLayout = nodeLayouts.FromKey(parentCollectionPropertyName);
                if (childNodeLayout != null)
                {
                    childNodeLayout.OrgChart = this.OrgChart;
                    return childNodeLayout;
                }
            }
            // Reached also in hierarchical mode when no keyed layout matched.
            if (OrgChart.GlobalNodeLayouts != null)
            {
                OrgChartNodeLayout nl = OrgChart.GlobalNodeLayouts.FromTargetTypeName(targetType);
                if (nl != null)
                {
                    nl.OrgChart = this.OrgChart;
                    return nl;
                }
            }
            return null;
        }
    }
}
