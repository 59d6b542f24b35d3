/*
 * A byte-sized marker that tells a nonterminal with priority apart from one whose child has
 * priority.
 */
namespace Synetors.SyntaxParsing.Internal
{
	internal enum NonTerminalPriorityLevel : byte
	{
		None = 0x00,
		ChildHasPriority = 0x01,
		HasPriority = 0x02
	}
}
