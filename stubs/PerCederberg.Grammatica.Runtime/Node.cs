// Stand-in for the Grammatica parser runtime's parse-tree nodes, written from the callers in the
// calculation engine (UCCompilation builds the tree, UltraCalcFormula.DebugRootNode exposes it).
using System.Collections.Generic;

namespace PerCederberg.Grammatica.Runtime
{
	/// <summary>
	/// A node of a parse tree: a token read from the text, or a production made of child nodes.
	/// Id is the grammar's number for the token or production kind.
	/// </summary>
	public abstract class Node
	{
		private List<Node> children = new List<Node>( );

		protected Node( int id, string name, int startColumn )
		{
			this.Id = id;
			this.Name = name;
			this.StartColumn = startColumn;
		}

		public int Id { get; private set; }

		public string Name { get; private set; }

		/// <summary>
		/// 1-based column of the first character.
		/// </summary>
		public int StartColumn { get; private set; }

		public Node Parent { get; private set; }

		public int ChildCount
		{
			get { return this.children.Count; }
		}

		public Node GetChildAt( int index )
		{
			return index >= 0 && index < this.children.Count ? this.children[ index ] : null;
		}

		protected void AddChildNode( Node child )
		{
			child.Parent = this;
			this.children.Add( child );
		}
	}

	/// <summary>
	/// A token: the characters of one number, name, operator or text.
	/// </summary>
	public class Token : Node
	{
		public Token( int id, string name, string image, int startColumn )
			: base( id, name, startColumn )
		{
			this.Image = image;
		}

		public string Image { get; private set; }
	}

	/// <summary>
	/// A production: a part of the grammar matched by a sequence of nodes.
	/// </summary>
	public class Production : Node
	{
		public Production( int id, string name, int startColumn )
			: base( id, name, startColumn )
		{
		}

		public void AddChild( Node child )
		{
			this.AddChildNode( child );
		}
	}
}
