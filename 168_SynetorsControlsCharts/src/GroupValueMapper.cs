using System;
using System.Windows;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Markup;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Defines a value mapping that can be set to apply to the tiles of the <see cref="XamTreemap"/> where the value they are set to is linked with the order of the nodes. 
	/// </summary>
	///<remarks>
	///<para class="body">The <see cref="Treemap"/> allows you to have a collection of values assigned based on the sort or group order of the nodes. If the <see cref="GroupNodeTemplate"/> is set, then the nodes can be grouped and the mapper will be applied based on the grouping order of the nodes instead of whole collection being considered its children. A common example would be a <b>GroupValueMapper</b> bound to a several different brushes such as White, DarkGray, LightGray in that order with a <see cref="GroupNodeTemplate"/> that displays the current group. This would result in the different groups having a different shades of gray while the child nodes of the node that they are in would all have the same colored background.</para>
	///	<para class="body">You can explicitly set the direction for mapping using the <see cref="Order"/>.</para>
	///	<para class="body">While this mapper is similar to a <see cref="DataMapper"/> in that you can specify a <see cref="DataMapper.Values"/> collection, the <see cref="DataMapper"/> does not take the nodes into account when giving the values i.e. a group node will have value if it is set to one of the properties that the <b>DataMapper</b> is applied to whereas the <see cref="GroupValueMapper"/> will only mapp values to the child nodes.</para>
	/// </remarks>
	/// <seealso cref="XamTreemap"/>
	/// <seealso cref="DataMapper"/>
	/// <seealso cref="ValueMapper"/>
	[ContentProperty("GroupValues")]
	public class GroupValueMapper : ValueMapper
	{
		#region Fields

		/// <summary>
		/// This is scratch storage filled and then cleared within one MapElementValues call. It is
		/// empty between calls.
		/// </summary>
		List<TreemapNodeInfo> _mappedValues;

		#endregion

		#region Constructors
		///<summary>
		///Creates a new instance of the GroupValueMapper class.
		///</summary>
		public GroupValueMapper() : base() 
		{
			MappedValues = new List<TreemapNodeInfo>();

            // Assigning the collection through the dependency property runs OnGroupValuesChanged,
            // which hooks CollectionChanged for edits made later.
            GroupValues = new ObservableCollection<object>();
		}
		#endregion // Constructors


		#region Properties



		#region GroupValues
		/// <summary>
		/// Identifies the <see cref="GroupValues"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupValuesProperty = DependencyProperty.Register(
			"GroupValues",
			typeof(ObservableCollection<object>),
			typeof(GroupValueMapper),
			new PropertyMetadata(null, OnGroupValuesChanged));

		/// <summary>
		/// Gets/sets the collection of values that will be mapped against to the groups.
		/// </summary>
		/// <remarks>
		/// <para class="body">The contents of this collection can be any object and will be mapped to the target values. If the color mapper was mapped to a Fill and the values were colors this would result in the target items taking on the color of  the relative group order. If the object were a <see cref="Brush"/> object, then it would apply the appropriate image or gradient as the fill for that object. Each value in the collection need not be of the same type.</para>
		/// <para class="body">The <see cref="GroupValueMapper"/> uses the <see cref="ValueMapper.TargetProperty"/> to determine what values to set for the specified attribute. If the <see cref="ValueMapper.TargetProperty"/> does not accept objects of the types given in this collection you may see an undesirable affect or an error. For example, if the <see cref="ValueMapper.TargetProperty"/> was Fill, but you placed numbers in the value collection, you may see an error.</para>
		/// </remarks>
		/// <seealso cref="ValueMapper.TargetProperty"/>
		public ObservableCollection<object> GroupValues
		{
			get
			{
				return (ObservableCollection<object>)GetValue(GroupValuesProperty);
			}
			set
			{
				SetValue(GroupValuesProperty, value);
			}
		}

		private static void OnGroupValuesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((GroupValueMapper)d).OnGroupValuesChanged((ObservableCollection<object>)e.OldValue, (ObservableCollection<object>)e.NewValue);
		}
		/// <summary>
		/// The handler moves from the old collection to the new one, so edits to a discarded
		/// collection no longer remap the treemap.
		/// </summary>
		private void OnGroupValuesChanged(ObservableCollection<object> oldValue, ObservableCollection<object> newValue)
		{
			if (oldValue != null)
			{
				oldValue.CollectionChanged -= new NotifyCollectionChangedEventHandler(GroupValues_CollectionChanged);
			}
			if (newValue != null)
			{
				newValue.CollectionChanged += new NotifyCollectionChangedEventHandler(GroupValues_CollectionChanged);
			}
		}
		#endregion // GroupValues

		#region Order
		/// <summary>
		/// Identifies the <see cref="Order"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OrderProperty = DependencyProperty.Register(
			"Order",
			typeof(ListSortDirection),
			typeof(GroupValueMapper),
			new PropertyMetadata(ListSortDirection.Ascending, OnOrderChanged));

		/// <summary>
		/// Gets/sets the direction that mapped values will go 
		/// groups are encountered.
		/// </summary>
		/// <remarks>
		/// <para class="body">By default the Order property has a value of <b>Ascending</b> which means that the first values of the set mapped to the <see cref="GroupValues"/> collection will be used to color the first node that has a different parent node than the other adjacent nodes and will proceed forwards through the collection. If this value is set to <b>Descending</b> then the mapping will be applied from the last node of the set and work backwards through the collection.</para>
		/// </remarks>
		public ListSortDirection Order
		{
			get
			{
				return (ListSortDirection)GetValue(OrderProperty);
			}
			set
			{
				SetValue(OrderProperty, value);
			}
		}

		private static void OnOrderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((GroupValueMapper)d).OnOrderChanged(e);
		}


		///<summary>
		///Invoked when the value of the Order property changes.
		///</summary>
		///<param name="e">The parameter is not used.</param>
		protected virtual void OnOrderChanged(DependencyPropertyChangedEventArgs e)
		{
			if (Treemap != null)
			{
				List<ValueMapper> dependentMappers = new List<ValueMapper>();
				dependentMappers.Add(this);
				Treemap.UpdateMappings(dependentMappers);
			}
		}
		#endregion // Order

		#endregion Properties



		#region Methods
		#region Private Methods

		#region EventHandlers

		private void GroupValues_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Move is left out because these four actions are the only ones that trigger a remap.
			if (e.Action == NotifyCollectionChangedAction.Add ||
				e.Action == NotifyCollectionChangedAction.Remove ||
				e.Action == NotifyCollectionChangedAction.Replace ||
				e.Action == NotifyCollectionChangedAction.Reset)
			{
				if (Treemap != null)
				{
					List<ValueMapper> dependentMappers = new List<ValueMapper>();
					dependentMappers.Add(this);
					Treemap.UpdateMappings(dependentMappers);
				}
			}
		}

		#endregion // EventHandlers

        internal override bool IsGroupMapping
        {
            get { return true; }
        }

        private List<TreemapNodeInfo> MappedValues
        {
            get { return _mappedValues; }
            set { _mappedValues = value; }
        }

        #endregion Private Methods

        #region Public Methods

        ///<summary>
		///This method is called automatically on each node that needs to be colored. Invoking it manually
		///may have undesired effects.
		///</summary>
		///<param name="node">The node for which a value will be mapped.</param>
		public override void MapValue(TreemapNode node)
		{
			// A group mapper maps the node's children, never the node itself.
			MapElementValues(node.NodeInfo.Children);
		}

		///<summary>
		///This method is called automatically on each node that needs to be colored. Invoking it manually
		///may have undesired effects.
		///</summary>
		///<param name="node">The node to reset.</param>
		public override void ResetValue(TreemapNode node)
		{
			node.NodeInfo.ClearMappingInfos(this);
		}

		internal override bool IsCustomMapper()
		{
			return false;
		}

		#endregion Public Methods

		private void MapElementValues(IList<TreemapNodeInfo> mappedValues)
		{
			if (string.IsNullOrEmpty(ValuePath))
			{
				return;
			}

			// Mapping is skipped when every child already has this mapper applied, or when a later
			// mapper with the same target would override it.
			if (!ShouldApplyMapper(mappedValues))
			{
				return;
			}

			foreach (TreemapNodeInfo leafNode in mappedValues)
			{
				// This assumes every child has a non-null DataContext; a null one throws here.
				Type dataType = leafNode.DataContext.GetType();
				if (string.IsNullOrEmpty(ValueTypeName) || dataType.Name == ValueTypeName)
				{
					// Only children whose data type has a property named ValuePath take part in
					// the grouping.
					System.Reflection.PropertyInfo propInfo = dataType.GetProperty(ValuePath);
					if (propInfo != null)
					{
						MappedValues.Add(leafNode);
					}
				}
			}

			// With no eligible nodes or no group values, nothing is mapped. The list is still
			// cleared so the next call starts empty.
			if (MappedValues.Count == 0 || GroupValues.Count == 0)
			{
				MappedValues.Clear();
				return;
			}

			// A single node takes the first value when Ascending and the last when Descending.
			if (MappedValues.Count == 1)
			{
				TreemapNodeInfo nodeInfo = MappedValues[0];
				if (ShouldValueMapNode(nodeInfo))
				{
					object mapValue = null;
					if (Order == ListSortDirection.Ascending)
					{
						mapValue = GroupValues[0];
					}
					else
					{
						mapValue = GroupValues[GroupValues.Count - 1];
					}

					if (nodeInfo.Node != null)
					{
						RecordChildrenValues(nodeInfo.Node.NodeInfo);
						SetTargetValue(nodeInfo.Node, mapValue);
						RestoreChildrenValues(nodeInfo.Node.NodeInfo);
					}
				}
				else
				{
					List<ValueMapper> dependentMappers = new List<ValueMapper>();
					dependentMappers.Add(this);
					nodeInfo.ResetMappings(false, dependentMappers);
				}
				MappedValues.Clear();
				return;
			}

			TreemapNodeComparer comparer = new TreemapNodeComparer(this);
			// The nodes are sorted by value so that neighbours in the list are adjacent in value,
			// which DetermineGroupStops relies on.
			MappedValues.Sort(comparer.CompareValue);

			List<TreemapNodeInfo> groupStops = new List<TreemapNodeInfo>();

			DetermineGroupStops(groupStops);

			// No stops means all values are equal or there is only one group value, so every node
			// takes GroupValues[0] whatever the Order.
			if (groupStops.Count == 0)
			{
				if (GroupValues.Count > 0)
				{
					foreach (TreemapNodeInfo nodeInfo in MappedValues)
					{
						if (ShouldValueMapNode(nodeInfo))
						{
							if (nodeInfo.Node != null)
							{
								RecordChildrenValues(nodeInfo.Node.NodeInfo);
								SetTargetValue(nodeInfo.Node, GroupValues[0]);
								RestoreChildrenValues(nodeInfo.Node.NodeInfo);
							}
						}
						else
						{
							List<ValueMapper> dependentMappers = new List<ValueMapper>();
							dependentMappers.Add(this);
							nodeInfo.ResetMappings(false, dependentMappers);
						}
					}
				}
				MappedValues.Clear();
				return;
			}

			int iCurrentGroup = 0;
			// iCurrentGroup counts the stops passed so far. With three group values and stops at
			// the nodes valued 6 and 2, the values sorted largest first, 9,6,5,2,1, get group
			// indexes 0,1,1,2,2.
			foreach (TreemapNodeInfo nodeInfo in MappedValues)
			{
				if (iCurrentGroup < groupStops.Count && nodeInfo == groupStops[iCurrentGroup])
				{
					iCurrentGroup++;
				}

				if (ShouldValueMapNode(nodeInfo))
				{
					object mapValue = null;
					if (Order == ListSortDirection.Ascending)
					{
						mapValue = GroupValues[iCurrentGroup];
					}
					else
					{
						// Descending reads from the end of the list, so group 0 takes the last
						// group value. For example, three values and group 0 give index 3 - 0 - 1
						// = 2.
						mapValue = GroupValues[GroupValues.Count - iCurrentGroup - 1];
					}

					if (nodeInfo.Node != null)
					{
						RecordChildrenValues(nodeInfo.Node.NodeInfo);
						SetTargetValue(nodeInfo.Node, mapValue);
						RestoreChildrenValues(nodeInfo.Node.NodeInfo);
					}
				}
				else
				{
					List<ValueMapper> dependentMappers = new List<ValueMapper>();
					dependentMappers.Add(this);
					nodeInfo.ResetMappings(false, dependentMappers);
				}
			}

			MappedValues.Clear();
		}

		/// <summary>
		/// Boundaries are placed at the widest gaps between neighbouring sorted values. At most
		/// GroupValues.Count - 1 gaps are used, which gives at most one group per value.
		/// </summary>
		private void DetermineGroupStops(List<TreemapNodeInfo> groupStops)
		{
			if (MappedValues.Count < 2)
			{
				return;
			}

			List<NodeDistance> distances = new List<NodeDistance>();
			for (int i = 0; i < MappedValues.Count - 1; i++)
			{
				NodeDistance distance = new NodeDistance(MappedValues[i], MappedValues[i + 1], this);
				// Gaps of zero are dropped so that equal values never fall into different groups.
				if (distance.Distance() > 0)
				{
					distances.Add(distance);
				}
			}

			distances.Sort(NodeDistance.Compare);

			int iToInclude = Math.Min(GroupValues.Count - 1, distances.Count);
			if (iToInclude > 0)
			{
				for (int i = 0; i < iToInclude; i++)
				{
					// Node2 is the upper node of a gap, so each stop marks the first node of a new
					// group.
					groupStops.Add(distances[i].Node2);
				}

				TreemapNodeComparer comparer = new TreemapNodeComparer(this);
				// The chosen stops are re-sorted by value because the mapping loop moves through
				// them in the same order as the sorted nodes.
				groupStops.Sort(comparer.CompareValue);
			}
		}

		/// <summary>
		/// This returns true when a mapper later in ValueMappers aims at the same TargetProperty,
		/// either among the treemap's custom mappers or among the mappers recorded on the node.
		/// Other group mappers on the node are ignored.
		/// </summary>
		private bool IsFollowedBySameTargetMapper(TreemapNode node)
		{
			foreach (ValueMapper mapper in node.NodeInfo.Treemap.CustomValueMappers)
			{
				if (IsFollowedBySameTargetMapper(mapper))
				{
					return true;
				}
			}

			foreach (MappingInfo mapInfo in node.NodeInfo.MappingInfos)
			{
				if (mapInfo.Mapper is GroupValueMapper)
				{
					continue;
				}
				if (IsFollowedBySameTargetMapper(mapInfo.Mapper))
				{
					return true;
				}
			}

			return false;
		}

		private bool IsFollowedBySameTargetMapper(ValueMapper mapper)
		{
			if (mapper.TargetProperty == TargetProperty)
			{
				int index2 = Treemap.ValueMappers.IndexOf(mapper);
				int index1 = Treemap.ValueMappers.IndexOf(this);
				// A mapper later in the list is applied afterwards and wins, so this mapper is
				// skipped.
				if (index2 > index1)
				{
					return true;
				}
			}
			return false;
		}

		private bool IsMapperApplied(IList<TreemapNodeInfo> mappedValues)
		{
			// An empty list counts as not applied, so ShouldApplyMapper goes on to the next check.
			if (mappedValues.Count == 0)
			{
				return false;
			}

			foreach (TreemapNodeInfo nodeInfo in mappedValues)
			{
				if (!nodeInfo.IsMapperApplied(this))
				{
					return false;
				}
			}
			return true;
		}

		private bool ShouldApplyMapper(IList<TreemapNodeInfo> mappedValues)
		{
			if (IsMapperApplied(mappedValues))
			{
				return false;
			}

			foreach (TreemapNodeInfo nodeInfo in mappedValues)
			{
				if (null != nodeInfo.Node && IsFollowedBySameTargetMapper(nodeInfo.Node))
				{
					return false;
				}
			}

			return true;
		}
		#endregion // Methods


	}
}
