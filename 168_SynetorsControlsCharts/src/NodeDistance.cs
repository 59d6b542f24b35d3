/*
 * Pairs two adjacent node infos with the mapper that reads their numbers, so that group stops can
 * be placed at the widest gaps. Distance reads both values through GetDoubleValue on every call,
 * caching nothing, and returns the absolute difference between them.
 */
using System;

namespace Synetors.Controls.Charts
{
	internal class NodeDistance
	{
		#region Constructors

		public NodeDistance()
		{
		}

		public NodeDistance(TreemapNodeInfo node1, TreemapNodeInfo node2, ValueMapper valueMapper)
		{
			Node1 = node1;
			Node2 = node2;
			ValueMapper = valueMapper;
		}
		#endregion // Constructors

		#region Properties
		private TreemapNodeInfo _node1;
		internal TreemapNodeInfo Node1
		{
			get { return _node1; }
			set { _node1 = value; }
		}
		private TreemapNodeInfo _node2;
		internal TreemapNodeInfo Node2
		{
			get { return _node2; }
			set { _node2 = value; }
		}
		private ValueMapper _valueMapper;
		private ValueMapper ValueMapper
		{
			get { return _valueMapper; }
			set { _valueMapper = value; }
		}
		#endregion // Properties

		#region Methods

		internal double Distance()
		{
			double dblMapValue1 = ValueMapper.GetDoubleValue(Node1.DataContext);
			double dblMapValue2 = ValueMapper.GetDoubleValue(Node2.DataContext);

			return Math.Abs(dblMapValue1 - dblMapValue2);
		}

		/// <summary>
		/// Used as a sort comparison that puts larger gaps first: gaps of 5 and 2 return -1, so the
		/// gap of 5 sorts ahead.
		/// </summary>
		internal static int Compare(NodeDistance distance1, NodeDistance distance2)
		{
			double dist1 = distance1.Distance();
			double dist2 = distance2.Distance();
			if (dist1 > dist2)
			{
				return -1;
			}
			else if (dist1 < dist2)
			{
				return 1;
			}
			else
			{
				// This is a reference check. When two different pairs have equal gaps, the pair
				// whose Node1 value is larger sorts first, so a Node1 value of 9 comes before 4.
				if (distance1 != distance2)
				{
					double mapValue1 = distance1.ValueMapper.GetDoubleValue(distance1._node1.DataContext);
					double mapValue2 = distance2.ValueMapper.GetDoubleValue(distance2._node1.DataContext);

					if (mapValue1 > mapValue2)
					{
						return -1;
					}
					else if (mapValue1 < mapValue2)
					{
						return 1;
					}
					return 0;
				}
				return 0;
			}
		}
		#endregion Methods
	}
}
