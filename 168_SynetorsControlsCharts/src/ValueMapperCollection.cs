/*
 * Keeps a treemap's mappers in order and runs them in phases: it resets each mapper's collected
 * state, feeds a node's data to each mapper, then applies non-group mappers to a node and group
 * mappers to its children. Assigning Treemap or inserting an item passes the treemap reference on
 * to the mappers.
 */
using System;
using System.Collections.ObjectModel;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Defines a collection of  <see cref="ValueMapper"/> objects.
	/// </summary>
	/// 
	/// <seealso cref="XamTreemap"/>
	/// <seealso cref="ValueMapper"/>
	/// <seealso cref="XamTreemap.ValueMappers"/>
	public class ValueMapperCollection : ObservableCollection<ValueMapper>
	{
		#region Constructors		
		///<summary>
		///Creates a new instance of the ValueMapperCollection class.
		///</summary>
		public ValueMapperCollection()
			: base()
		{ }
		#endregion Constructors

		#region Properties
		private XamTreemap _treemap;
		internal XamTreemap Treemap
		{
			get { return _treemap; }
			set
			{
				_treemap = value;
				foreach (ValueMapper mapper in this)
				{
					mapper.Treemap = value;
				}
			}
		}
		#endregion // Properties

		#region Methods

		internal void ResetMappingValues()
		{
			foreach (ValueMapper mapper in this)
			{
				mapper.ResetMappingValues();
			}
		}

		internal void PrepareMappers(TreemapNodeInfo nodeInfo)
		{
			foreach (ValueMapper mapper in this)
			{
				mapper.PrepareMapping(nodeInfo);
			}
		}

		internal void SetMappers(TreemapNode node)
		{
			foreach (ValueMapper mapper in this)
			{
                // Group mappers are left to SetGroupMappers, because they map a node's children
                // together.
                if (!mapper.IsGroupMapping)
                {
				    mapper.MapValue(node);
                }
			}
		}

		internal void SetGroupMappers(TreemapNode node)
		{
			for (int i = 0; i < Count; i++)
			{
				ValueMapper mapper = this[i];
				if (mapper.IsGroupMapping && ShouldApplyGroupMapper(mapper as GroupValueMapper, i, node))
				{
					mapper.MapValue(node);
				}
			}
		}

		/// <summary>
		/// An earlier group mapper yields when any later mapper with the same TargetProperty is
		/// already applied to the node's children. With mappers [group Fill, color Fill], the one
		/// at index 0 is skipped.
		/// </summary>
		private bool ShouldApplyGroupMapper(GroupValueMapper mapper, int mapperIndex, TreemapNode node)
		{
			for (int i = mapperIndex + 1; i < Count; i++)
			{
				if (node.NodeInfo.IsMapperAppliedToChildren(this[i]) && mapper.TargetProperty == this[i].TargetProperty)
				{
					return false;
				}
			}
			return true;
		}

		#endregion // Methods

		#region Overrides
		protected override void InsertItem(int index, ValueMapper item)
		{
			// This is set before base insertion, which raises CollectionChanged, so handlers see
			// the mapper's Treemap already set; the value may be null.
			item.Treemap = this.Treemap;
			base.InsertItem(index, item);
			// This reads Treemap.MappersGrid only when a treemap is assigned.
			if (this.Treemap != null && this.Treemap.MappersGrid != null && !this.Treemap.MappersGrid.Children.Contains(item))
			{
				this.Treemap.MappersGrid.Children.Add(item);
			}
		}
		#endregion // Overrides


	}
}
