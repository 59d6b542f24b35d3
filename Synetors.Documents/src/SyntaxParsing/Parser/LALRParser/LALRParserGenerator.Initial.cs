/*
 * An LR item fixed at position 0 whose IsInitialItem is true, which LRItem.IsKernelItem uses to
 * count it as a kernel item.
 */
namespace Synetors.SyntaxParsing.Parser.LALRParser
{
	internal static partial class LALRParserGenerator
	{
		#region Nested Types

		#region InitialLRItem Class

		internal class InitialLRItem : LRItem
		{
			#region Constructor

			protected InitialLRItem(NonTerminal nonTerminal, Production production)
				: base(nonTerminal, production, 0)
			{
			}

			#endregion // Constructor

			#region Properties

			public override bool IsInitialItem
			{
				get
				{
					return true;
				}
			}

			#endregion // Properties

			#region Methods

			/// <summary>
			/// The constructor is protected, so this is how one gets made; it skips LRItem.Create's
			/// repetition position adjustment.
			/// </summary>
			internal static LRItem Create(
				NonTerminal nonTerminal,
				Production production)
			{
				return new InitialLRItem(nonTerminal, production);
			}

			#endregion // Methods
		}

		#endregion // InitialLRItem Class
		#endregion // Nested Types
	}
}
