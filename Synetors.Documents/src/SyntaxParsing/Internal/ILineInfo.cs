/*
 * Declares line data that exposes characters and lexer tokens by index or by character offset, and
 * serves as an item of the thread-safe array.
 */
namespace Synetors.SyntaxParsing.Internal
{
	internal interface ILineInfo : IThreadSafeArrayItem<ILineInfo>
	{
		int LineCount { get; }
		int TokenCount { get; }
		char GetCharacter( int offset );
		LexerToken GetTokenAtIndex( int index );
		LexerToken GetTokenAtOffset( int charOffset, bool includeZeroLengthTokens );

	}
}
