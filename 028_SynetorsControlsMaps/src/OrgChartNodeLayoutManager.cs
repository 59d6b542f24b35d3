namespace Synetors.Controls.Maps
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Reflection;
	using System;
	using Synetors;

/// <summary>  
/// A class that manages the lookup of OrgChartNodeLayout objects.  This class exists to abstract the various cases and configurations for obtaining OrgChartNodeLayout objects.
/// </summary>
	internal class OrgChartNodeLayoutManager
	{
		/// <summary>
		/// Constructor for OrgChartNodeLayoutManager.  Takes a OrgChart which is the reference grabbed for all future lookups.
		/// </summary>
		/// <param name="orgChart">Reference to parent OrgChart.  Not allowed to be null.</param>
		internal OrgChartNodeLayoutManager(XamOrgChart orgChart)
		{
            if (orgChart == null)
            {
                throw new ArgumentNullException();
            }

            this.OrgChart = orgChart;
			this.CachedEnumerablePropertiesByType = new Dictionary<Type, List<PropertyInfo>>();
		}

		private Dictionary<Type, List<PropertyInfo>> CachedEnumerablePropertiesByType { get; set; }
		/// <summary>
		/// Store reference to OrgChart that the OrgChartNodeLayoutManager was instantiated with.
		/// </summary>
		private XamOrgChart OrgChart { get; set; }

		/// <summary>
		/// Get a bool value whether or not the OrgChart's NodeLayout property is set and not blank.
		/// </summary>
		private bool AreLayoutsHierarchical
		{
            get
            {
                return OrgChart.NodeLayouts != null &&
                    OrgChart.NodeLayouts.Count > 0;
            }
		}

		/// <summary>
		/// Prefills all IEnumerable properties of a OrgChartData item (if the count is greater than zero).
		/// </summary>
		/// <param name="node">The node of the parent to have its child IEnumerable properties added to it.</param>
		internal void InitializeChildCollections(OrgChartNode node)
		{
			OrgChartNodeLayout nodeLayout = node.NodeLayout;
			object item = node.Data;

			if (item == null || nodeLayout == null)
			{
				return;
			}

			// When the chart defines NodeLayouts, only keyed properties named by those layouts are
			// exposed as children. Otherwise every public collection property is checked against
			// GlobalNodeLayouts by item type.
			if (AreLayoutsHierarchical)
			{
				OrgChartNodeLayoutCollection nodeLayouts;
				// Level 1 children come from the chart's own NodeLayouts. Deeper levels come from
				// the node's own layout, which mirrors the depth handling in GetNodeLayout.
				if (node.Level == 1)
				{
					nodeLayouts = OrgChart.NodeLayouts;
				}
				else if (node.NodeLayout != null)
				{
					nodeLayouts = nodeLayout.NodeLayouts;
				}
				else
				{
					nodeLayouts = null;
				}

				if (nodeLayouts != null)
				{
					//For each OrgChartNodeLayout in the collection of Node Layouts which have a non null Key
					foreach (OrgChartNodeLayout nodeSubLayout in nodeLayouts)
					{
						if (nodeSubLayout.Key != null)
						{
							//Create a wrapper object around the node's ItemsSource object which is equal to the OrgChartNodeLayout's Key and get it's IEnumerable.
							Synetors.FastReflectionHelper OrgChartSourceItemPropertyManager = new FastReflectionHelper(false, nodeSubLayout.Key);
							IEnumerable collection = OrgChartSourceItemPropertyManager.GetPropertyValue(item) as IEnumerable;
							if (collection != null)
							{
								// Child collections are registered under the sub-layout's Key, so
								// GetNodeLayout can later find the same layout by that key through
								// FromKey.
								node.AddItemsSource(collection, nodeSubLayout.Key);
							}
						}
					}
				}
			}
			else
			{
				Type itemType = item.GetType();

                List<PropertyInfo> properties;
                if(this.CachedEnumerablePropertiesByType.ContainsKey(itemType))
                {
                    properties = this.CachedEnumerablePropertiesByType[itemType];
                }
                else
                {
                    properties = new List<PropertyInfo>();
                    PropertyInfo[] allProperties = itemType.GetProperties(BindingFlags.GetProperty |
                                                          BindingFlags.Instance |
                                                          BindingFlags.Public);
                    foreach(PropertyInfo p in allProperties)
                    {
                        // Indexers are skipped because GetValue with no index arguments cannot
                        // read them. A string property also passes this test, since string
                        // implements IEnumerable.
                        if (typeof(IEnumerable).IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0)
                        {
                            properties.Add(p);
                        }
                    }

                    // The result is cached per runtime type, so reflection over each type's
                    // properties runs once. An empty list is also cached, so types with no
                    // collection properties are not scanned again.
                    this.CachedEnumerablePropertiesByType[itemType] = properties;
                }
				//Go thru all IEnumerable public properties
				if (OrgChart.GlobalNodeLayouts != null)
				{
                    foreach (PropertyInfo property in properties)
                    {
                        IEnumerable collection = property.GetValue(item, null) as IEnumerable;
                        if (collection != null)
                        {
                            //See if what type is stored in the IEnumerable's property and see if the type name matches any in the GlobalNodeLayout collection.
                            Type nodeType = DataManagerBase.ResolveItemType(collection);
                            // This skips collections whose item type cannot be resolved, such as
                            // empty untyped ones, because they give no type name to match.
                            if (nodeType == null) continue;


                            //If it finds something then then add it as an ItemsSource in that node only if the name was also found in the GlobalNodeLayouts too
                            OrgChartNodeLayout layout = OrgChart.GlobalNodeLayouts.FromTargetTypeName(nodeType.Name);
                            if (layout != null)
                            {
                                // In this mode the property name serves as the collection key,
                                // whereas the hierarchical branch uses the layout Key.
                                node.AddItemsSource(collection, property.Name);
                            }
                        }
                    }
				}
			}
		}

		/// <summary>
		/// Returns the OrgChartNodeLayout, if any, at the root level which corresponds to the type of the dataItem
		/// </summary>
		/// <param name="dataItem">Object to get layout of</param>
		/// <returns>OrgChartNodeLayout or null if not found</returns>
		private OrgChartNodeLayout GetRootNodeLayout(object dataItem)
		{
			if (AreLayoutsHierarchical)
			{
				//true. return Root Node Layout. 
				return OrgChart.RootNodeLayout;
			}
			else if (OrgChart.GlobalNodeLayouts != null)
			{
				//return OrgChartNodeLayout from GlobalNodeLayouts whose TargetTypeName equals the type name of the object.
				OrgChartNodeLayout nodeLayout = OrgChart.GlobalNodeLayouts.FromTargetTypeName(dataItem.GetType().Name);
				if (nodeLayout == null)
				{
					return OrgChart.RootNodeLayout;
				}
				return nodeLayout;
			}
			else
			{
				return OrgChart.RootNodeLayout;
			}
		}

		/// <summary>
		/// Retrieves the OrgChartNodeLayout for a particular data item.
		/// </summary>
		/// <param name="dataItem">The object to find the OrgChartNodeLayout for</param>
		/// <param name="parentNodeLayout">Parent OrgChartNodeLayout of dataItem</param>
		/// <param name="depth">Depth of dataItem</param>
		/// <param name="parentCollectionPropertyName">Key to look for in the parentLayout's child collection</param>
		internal OrgChartNodeLayout GetNodeLayout(object dataItem, OrgChartNodeLayout parentNodeLayout, int depth, string parentCollectionPropertyName)
		{
			if (dataItem == null)
			{
				return null;
			}
			string dataItemType = dataItem.GetType().Name;

			OrgChartNodeLayoutCollection nodeLayouts;
			if (depth == 0)
			{
				//Root
				OrgChartNodeLayout nodeLayout = GetRootNodeLayout(dataItem);
				// This assumes GetRootNodeLayout returns non-null. It passes RootNodeLayout
				// through unchanged, so a null RootNodeLayout would throw here.
				nodeLayout.OrgChart = this.OrgChart;
				return nodeLayout;
			}
			else if (depth == 1)
			{
				//First level children
				nodeLayouts = OrgChart.NodeLayouts;
			}
			else
			{
				//Other levels
				if (parentNodeLayout != null)
				{
					nodeLayouts = parentNodeLayout.NodeLayouts;
				}
				else
				{
					// Below level 1 there is no keyed lookup without a parent layout, so the
					// global type fallback is skipped as well.
					return null;
				}
			}
			if (nodeLayouts != null)
			{
				// The child layout is chosen by the name of the collection the item came from, not
				// by the item's type.
				OrgChartNodeLayout nodeLayout = nodeLayouts.FromKey(parentCollectionPropertyName);
				if (nodeLayout != null)
				{
					// Each returned layout is bound to this chart before use, so a shared layout
					// always points at the current owner.
					nodeLayout.OrgChart = this.OrgChart;
					return nodeLayout;
				}
			}

			//Fall back to global layout
			if (OrgChart.GlobalNodeLayouts != null)
			{
				OrgChartNodeLayout nodeLayout = OrgChart.GlobalNodeLayouts.FromTargetTypeName(dataItemType);
				if (nodeLayout != null)
				{
					nodeLayout.OrgChart = this.OrgChart;
					return nodeLayout;
				}
			}
			return null;
		}
	}
}
