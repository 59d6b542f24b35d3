using System.Collections.Generic;
using Synetors.SyntaxParsing.Internal;

namespace Synetors.SyntaxParsing.Parser.LALRParser
{
	/// <summary>
	/// Stands on the parse stack for a reduced repetition (a non-terminal the grammar does not
	/// hold). It is never part of a finished tree: RemoveRepetitions puts its flat nodes in its
	/// place.
	/// </summary>
	internal class RepetitionPlaceholderParseNode : NonTerminalSyntaxNode
	{
		private readonly List<ISyntaxNode> _nodes;
		private readonly int _length;
		private readonly bool _hasErrors;

		internal RepetitionPlaceholderParseNode(ushort symbolId, IList<ISyntaxNode> nodes, ushort stateId, bool hasPriority)
			: base(symbolId, stateId)
		{
			_nodes = new List<ISyntaxNode>(nodes);
			_priorityLevel = CalculateChildrenPriorityLevel(_nodes, hasPriority);

			foreach (ISyntaxNode node in _nodes)
			{
				_length += node.Length;
				_hasErrors |= node.HasErrors;
			}
		}

		/// <summary>
		/// The nodes the repetition stands for, with nested repetitions already flattened.
		/// </summary>
		internal IList<ISyntaxNode> FlatNodes
		{
			get { return RemoveRepetitions(_nodes); }
		}

		public override int ChildCount { get { return _nodes.Count; } }

		public override bool HasErrors { get { return _hasErrors; } }

		public override int Length { get { return _length; } }

		/// <summary>
		/// A new list in which every placeholder is replaced by its flat nodes.
		/// </summary>
		internal static IList<ISyntaxNode> RemoveRepetitions(IList<ISyntaxNode> nodes)
		{
			List<ISyntaxNode> result = new List<ISyntaxNode>(nodes.Count);

			foreach (ISyntaxNode node in nodes)
			{
				RepetitionPlaceholderParseNode placeholder = node as RepetitionPlaceholderParseNode;
				if (placeholder != null)
					result.AddRange(placeholder.FlatNodes);
				else
					result.Add(node);
			}

			return result;
		}

		internal override void AddNodesTo(List<ISyntaxNode> newList)
		{
			newList.AddRange(_nodes);
		}

		internal override int GetIndexOfOffset(int offset)
		{
			if (offset < 1)
				return 0;

			int overallOffset = 0;
			for (int i = 0; i < _nodes.Count; i++)
			{
				overallOffset += _nodes[i].Length;
				if (overallOffset >= offset)
					return i;
			}

			return -1;
		}

		internal override ISyntaxNode GetNodeAtIndex(int index)
		{
			return _nodes[index];
		}

		internal override int GetOffsetOfNode(int nodeIndex)
		{
			int offset = 0;
			for (int i = 0; i < nodeIndex && i < _nodes.Count; i++)
				offset += _nodes[i].Length;

			return offset;
		}
	}
}
