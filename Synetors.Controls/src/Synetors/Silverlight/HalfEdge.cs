/*
 * Keeps a set of integer endpoint pairs in which direction is ignored, so an edge and its reverse
 * count as one entry. A separate class holds three integer indices.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Synetors.Silverlight
{

    public class HalfEdge
    {
        public HalfEdge(int beg, int end)
        {
            this.Beg = beg;
            this.End = end;
        }

        public int Beg { get; set; }
        public int End { get; set; }

    }

    public class HalfEdgeCollection: IEnumerable<HalfEdge>, IEnumerable
    {
        public IEnumerator<HalfEdge> GetEnumerator()
        {
            return edges.Keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public void Add(HalfEdge edge)
        {
            // Dictionary.Add throws if an equal key is already present, and that includes the same
            // pair in reverse order.
            this.edges.Add(edge, null);
        }

        public void Remove(HalfEdge edge)
        {
            this.edges.Remove(edge);
        }

        public void Clear()
        {
            this.edges.Clear();
        }

        public int Count
        {
            get { return this.edges.Count; }
        }

        /// <summary>
        /// Only the keys matter and every value is null, so the dictionary works as a set under
        /// EdgeComparer's equality.
        /// </summary>
        private Dictionary<HalfEdge, object> edges = new Dictionary<HalfEdge, object>(new EdgeComparer());

        private class EdgeComparer: IEqualityComparer<HalfEdge>
        {
            public bool Equals(HalfEdge e1, HalfEdge e2)
            {
                // Matches in either direction, so (2,5) equals (5,2).
                return (e1.Beg == e2.Beg && e1.End == e2.End) ||
                    (e1.Beg == e2.End && e1.End == e2.Beg);
            }

            public int GetHashCode(HalfEdge e1)
            {
                // Taking the max and min makes the hash the same for both directions, as Equals
                // requires. Both (2,5) and (5,2) give 65536*5+2 = 327682.
                return 65536 * Math.Max(e1.Beg, e1.End) + Math.Min(e1.Beg, e1.End);
            }
        }

        public bool Contains(HalfEdge edge)
        {
            return this.edges.ContainsKey(edge);
        }
    }

    public class Triangle
    {
        public int v0 { get; internal set; }
        public int v1 { get; internal set; }
        public int v2 { get; internal set; }
    }
}
