/*
 * Declares a syntax node that is also a thread-safe array item, carrying a symbol id, error flag,
 * parse data and pruned nodes.
 */
using System.Collections.Generic;

namespace Synetors.SyntaxParsing.Internal
{
	internal interface ISyntaxNode : IThreadSafeArrayItem<ISyntaxNode>
	{
		int ChildCount { get; }

		bool HasErrors { get; }

		ushort SymbolId { get; }

		ushort ParseData { get; set; }

		List<ISyntaxNode> PrunedNodes { get; set; }

	}
}
