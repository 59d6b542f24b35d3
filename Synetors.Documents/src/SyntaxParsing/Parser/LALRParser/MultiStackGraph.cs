using System;
using System.Collections.Generic;

namespace Synetors.SyntaxParsing.Parser.LALRParser
{
	/// <summary>
	/// The graph-structured stack of the GLR parser. Every live stack has a top vertex; a vertex
	/// points down to the vertices below it through edges that carry the parsed node (E). Stacks
	/// share the vertices below the point where they branched, and two stacks that reach a vertex
	/// with equal data (V, compared with the given comparer) are merged into one stack whose top
	/// vertex has several edges. A path is a run of edges down from a vertex, carrying P.
	/// </summary>
	internal class MultiStackGraph<V, E, P>
	{
		#region Member Variables

		private readonly IEqualityComparer<V> _comparer;
		private readonly List<Stack> _stacks = new List<Stack>();
		private List<Stack> _oldStacks;

		#endregion //Member Variables

		#region Constructor

		internal MultiStackGraph(IEqualityComparer<V> comparer)
		{
			_comparer = comparer ?? EqualityComparer<V>.Default;
		}

		#endregion //Constructor

		#region Properties

		public int Count
		{
			get { return _stacks.Count; }
		}

		public Stack this[int index]
		{
			get { return _stacks[index]; }
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Drops every stack and starts one stack on a bottom vertex with the given data.
		/// </summary>
		public void Initialize(V data)
		{
			this.ClearAll();
			_stacks.Add(new Stack(this, new Vertex(data)));
		}

		public void ClearAll()
		{
			foreach (Stack stack in _stacks)
				stack.Release();

			_stacks.Clear();
			this.ClearOldStacks();
		}

		/// <summary>
		/// The live stack whose top vertex has data equal to the given data, or null.
		/// </summary>
		public Stack Find(V data)
		{
			foreach (Stack stack in _stacks)
			{
				if (_comparer.Equals(stack.Top.Data, data))
					return stack;
			}

			return null;
		}

		public void Remove(Stack stack)
		{
			if (_stacks.Remove(stack))
				stack.Release();
		}

		/// <summary>
		/// Pushes a vertex with the data above previousVertex. When a live stack already has a top
		/// with that data, the new edge is added to that top instead, and when that top already
		/// has an edge to previousVertex the two edge values are merged (merge picks the one to
		/// keep) and no new edge is made. newEdge is the edge that was added, or null after a merge.
		/// </summary>
		public Stack TryBranchToNewStack(V data, E edgeData, Vertex previousVertex, out Edge newEdge, Func<E, E, E> merge)
		{
			Stack existing = this.Find(data);

			if (existing == null)
			{
				Vertex vertex = new Vertex(data);
				newEdge = vertex.AddEdge(previousVertex, edgeData);

				Stack stack = new Stack(this, vertex);
				_stacks.Add(stack);
				return stack;
			}

			Vertex top = existing.Top;
			foreach (Edge edge in top.Edges)
			{
				if (edge.PreviousVertex == previousVertex)
				{
					edge.Data = merge(edge.Data, edgeData);
					newEdge = null;
					return existing;
				}
			}

			newEdge = top.AddEdge(previousVertex, edgeData);
			return existing;
		}

		/// <summary>
		/// Takes every live stack out of the graph; the caller re-adds those that survive with
		/// ReAddOldStack, and ClearOldStacks releases the rest.
		/// </summary>
		public List<Stack> MoveStacksToOldStorage()
		{
			_oldStacks = new List<Stack>(_stacks);
			_stacks.Clear();
			return _oldStacks;
		}

		/// <summary>
		/// Puts a stack back. When a live stack already has a top with equal data, the stack's top
		/// edges are moved onto that top and the stack itself is dropped.
		/// </summary>
		public void ReAddOldStack(Stack stack)
		{
			if (_oldStacks != null)
				_oldStacks.Remove(stack);

			if (_stacks.Contains(stack))
				return;

			Stack existing = this.Find(stack.Top.Data);
			if (existing == null)
			{
				_stacks.Add(stack);
				return;
			}

			foreach (Edge edge in stack.Top.Edges)
				existing.Top.AddEdge(edge.PreviousVertex, edge.Data);

			stack.Release();
		}

		public void ClearOldStacks()
		{
			if (_oldStacks == null)
				return;

			foreach (Stack stack in _oldStacks)
			{
				if (!_stacks.Contains(stack))
					stack.Release();
			}

			_oldStacks = null;
		}

		#endregion //Methods

		#region Stack

		internal class Stack
		{
			private readonly MultiStackGraph<V, E, P> _graph;
			private Vertex _top;

			internal Stack(MultiStackGraph<V, E, P> graph, Vertex top)
			{
				_graph = graph;
				_top = top;
				top.ReferenceCount++;
			}

			public Vertex Top
			{
				get { return _top; }
			}

			/// <summary>
			/// Moves the top up to a new vertex with the data, linked to the old top by an edge with
			/// the edge data. Returns this stack.
			/// </summary>
			public Stack Push(V data, E edgeData)
			{
				Vertex vertex = new Vertex(data);
				vertex.AddEdge(_top, edgeData);

				this.SetTop(vertex);
				return this;
			}

			/// <summary>
			/// Moves the top down along the top's first edge and returns the vertex that was on top;
			/// its edges stay readable.
			/// </summary>
			public Vertex Pop()
			{
				Vertex top = _top;
				Edge edge = top.FirstEdge;

				if (edge == null)
					throw new InvalidOperationException();

				this.SetTop(edge.PreviousVertex);
				return top;
			}

			internal void Release()
			{
				if (_top != null)
					_top.Release();

				_top = null;
			}

			private void SetTop(Vertex vertex)
			{
				vertex.ReferenceCount++;

				Vertex old = _top;
				_top = vertex;

				if (old != null)
					old.Release();
			}
		}

		#endregion //Stack

		#region Vertex

		internal class Vertex
		{
			private readonly V _data;
			private readonly List<Edge> _edges = new List<Edge>(1);

			internal Vertex(V data)
			{
				_data = data;
			}

			public V Data
			{
				get { return _data; }
			}

			/// <summary>
			/// Free for the parser's use (it keeps the error nodes met at this vertex).
			/// </summary>
			public object Tag { get; set; }

			/// <summary>
			/// How many stack tops and edges point at this vertex.
			/// </summary>
			public int ReferenceCount { get; internal set; }

			internal List<Edge> Edges
			{
				get { return _edges; }
			}

			public bool HasEdges
			{
				get { return _edges.Count != 0; }
			}

			public Edge FirstEdge
			{
				get { return _edges.Count != 0 ? _edges[0] : null; }
			}

			/// <summary>
			/// The only edge, or null when there are none or several.
			/// </summary>
			public Edge SingleEdge
			{
				get { return _edges.Count == 1 ? _edges[0] : null; }
			}

			/// <summary>
			/// How many edges can be followed down from here while each vertex on the way has
			/// exactly one edge.
			/// </summary>
			public int LinearDepth
			{
				get
				{
					int depth = 0;
					Vertex vertex = this;

					while (vertex._edges.Count == 1)
					{
						depth++;
						vertex = vertex._edges[0].PreviousVertex;
					}

					return depth;
				}
			}

			internal Edge AddEdge(Vertex previousVertex, E data)
			{
				Edge edge = new Edge(previousVertex, data);
				previousVertex.ReferenceCount++;
				_edges.Add(edge);
				return edge;
			}

			/// <summary>
			/// Hands every path of edgeCount edges down from this vertex to the retriever, until it
			/// returns false. When requiredEdge is given, only paths through it are handed on; a
			/// path of no edges is always handed on.
			/// </summary>
			public void EnumeratePaths(P pathData, ushort edgeCount, Edge requiredEdge, Func<Path, bool> retriever)
			{
				Edge[] edges = new Edge[edgeCount];

				if (edgeCount == 0)
				{
					retriever(new Path(pathData, this, this, edges));
					return;
				}

				this.EnumeratePaths(pathData, this, edges, edgeCount - 1, requiredEdge == null, requiredEdge, retriever);
			}

			private bool EnumeratePaths(P pathData, Vertex first, Edge[] edges, int slot, bool hasRequired, Edge requiredEdge, Func<Path, bool> retriever)
			{
				foreach (Edge edge in _edges.ToArray())
				{
					edges[slot] = edge;
					bool found = hasRequired || edge == requiredEdge;

					if (slot == 0)
					{
						if (found && !retriever(new Path(pathData, first, edge.PreviousVertex, (Edge[])edges.Clone())))
							return false;
					}
					else if (!edge.PreviousVertex.EnumeratePaths(pathData, first, edges, slot - 1, found, requiredEdge, retriever))
						return false;
				}

				return true;
			}

			/// <summary>
			/// Drops one reference; a vertex nothing points at any more lets go of the vertices below.
			/// </summary>
			internal void Release()
			{
				if (--this.ReferenceCount > 0)
					return;

				foreach (Edge edge in _edges)
					edge.PreviousVertex.Release();
			}

			public override string ToString()
			{
				return string.Format("{0} ({1} edges)", _data, _edges.Count);
			}
		}

		#endregion //Vertex

		#region Edge

		internal class Edge
		{
			private readonly Vertex _previousVertex;

			internal Edge(Vertex previousVertex, E data)
			{
				_previousVertex = previousVertex;
				this.Data = data;
			}

			public E Data { get; internal set; }

			public Vertex PreviousVertex
			{
				get { return _previousVertex; }
			}
		}

		#endregion //Edge

		#region Path

		/// <summary>
		/// Edges run from the deepest (index 0, leaving PreviousVertex) to the one leaving
		/// FirstVertex (index Length - 1).
		/// </summary>
		internal class Path
		{
			private readonly P _data;
			private readonly Vertex _firstVertex;
			private readonly Vertex _previousVertex;
			private readonly Edge[] _edges;

			internal Path(P data, Vertex firstVertex, Vertex previousVertex, Edge[] edges)
			{
				_data = data;
				_firstVertex = firstVertex;
				_previousVertex = previousVertex;
				_edges = edges;
			}

			public P Data
			{
				get { return _data; }
			}

			public Vertex FirstVertex
			{
				get { return _firstVertex; }
			}

			public Vertex PreviousVertex
			{
				get { return _previousVertex; }
			}

			public Edge[] Edges
			{
				get { return _edges; }
			}

			public int Length
			{
				get { return _edges.Length; }
			}
		}

		#endregion //Path
	}
}
