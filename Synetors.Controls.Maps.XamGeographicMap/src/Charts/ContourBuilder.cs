using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Joins directed segments into polylines. An open line is keyed by its first point in byBegin
	/// and by its last point in byEnd, so a new segment can be attached at either end in constant
	/// time.
	/// </summary>
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	internal class PolylineBuilder
	{
		protected Dictionary<int, List<int>> byBegin = new Dictionary<int, List<int>>();
		protected Dictionary<int, List<int>> byEnd = new Dictionary<int, List<int>>();

		public virtual void Clear()
		{
			this.byBegin.Clear();
			this.byEnd.Clear();
		}

		/// <summary>
		/// Each line appears once in byBegin, so its values give every line exactly once. A line
		/// that closed into a ring also stays in byBegin and is returned with its first point
		/// repeated at the end.
		/// </summary>
		public List<List<int>> GetPolylines()
		{
			List<List<int>> polylines = new List<List<int>>();
			foreach (List<int> list in this.byBegin.Values)
			{
				polylines.Add(list);
			}

			return polylines;
		}

		/// <summary>
		/// Adds a segment delimited by the begin and end points to the lines.
		/// </summary>
		public void AddSegment(int begin, int end)
		{
			List<int> listA = null;
			List<int> listB = null;
			// listA is a line that ends where this segment begins, and listB is a line that begins
			// where this segment ends.
			this.byEnd.TryGetValue(begin, out listA);
			this.byBegin.TryGetValue(end, out listB);
			if (listA == null && listB == null)
			{
				List<int> list = new List<int>();
				list.Add(begin);
				list.Add(end);
				this.byBegin.Add(begin, list);
				this.byEnd.Add(end, list);
			}

			if (listA == null && listB != null)
			{
				this.byBegin.Remove(end);
				listB.Insert(0, begin);
				this.byBegin.Add(begin, listB);
			}

			if (listA != null && listB == null)
			{
				this.byEnd.Remove(begin);
				listA.Add(end);
				this.byEnd.Add(end, listA);
			}

			if (listA != null && listB != null)
			{
				// The segment joins a line's tail back to its own head, closing a ring. The ring
				// is removed from byEnd only, so no further segment can be added after its tail.
				if (listA == listB)
				{
					listA.Add(end);
					this.byEnd.Remove(begin);
					return;
				}

				// Two different lines are merged by appending listB to listA. listA keeps its
				// byBegin key, and the merged line takes listB's old end as its byEnd key.
				this.byBegin.Remove(listB[0]);
				this.byEnd.Remove(listB[listB.Count - 1]);
				this.byEnd.Remove(listA[listA.Count - 1]);
				listA.AddRange(listB);
				this.byEnd.Add(listA[listA.Count - 1], listA);
			}
		}
	}

	/// <summary>
	/// Adds interpolated point storage to PolylineBuilder, so lines are built from indexes into X
	/// and Y.
	/// </summary>
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	internal class ContourBuilder : PolylineBuilder
	{
		/// <summary>
		/// Packs the unordered vertex pair of an edge into one key. For example, the edge (7, 3)
		/// gives 3 + 7 * 2^32. Neighbouring triangles that share an edge reuse the same point
		/// index, which lets their segments join.
		/// </summary>
		private const long HASH_CONSTANT = 0x100000000L;
		private Dictionary<long, int> dictionary = new Dictionary<long, int>(); 
		
		/// <summary>
		/// Clears the contour line segments.
		/// </summary>
		public override void Clear()
		{
			base.Clear();

			this.dictionary.Clear();
			this.x.Clear();
			this.y.Clear();
		}

		private List<float> x = new List<float>();
		private List<float> y = new List<float>();

		/// <summary>
		/// Gets the list of X coordinates.
		/// </summary>
		public IList<float> X
		{
			get { return x; }
		}

		/// <summary>
		/// Gets the list of Y coordinates.
		/// </summary>
		public IList<float> Y
		{
			get { return y; }
		}

		/// <summary>
		/// Returns the index of the point in the buffer. The return value is the position in the x,y buffers where the interpolated value corresponding to point z is found.
		/// The trigonometry independent parameters provided are the end points of the triangle's edge under consideration and their respective values. 
		/// </summary>
		public int Point(int b, double xb, double yb, double zb, int e, double xe, double ye, double ze, double z)
		{
			long hash = (long)Math.Min(b, e) + HASH_CONSTANT * Math.Max(b, e);
			int index = -1;
			if (!this.dictionary.TryGetValue(hash, out index))
			{
				index = x.Count;
				// Linear position of level z along the edge. For example, zb=2, ze=6 and z=3 give
				// u=0.25. The point is only computed the first time an edge is seen.
				double u = (z - zb) / (ze - zb);
				this.dictionary.Add(hash, index);
				this.x.Add((float)(xb + u * (xe - xb)));
				this.y.Add((float)(yb + u * (ye - yb)));
			}

			return index;
		}
	}
}
