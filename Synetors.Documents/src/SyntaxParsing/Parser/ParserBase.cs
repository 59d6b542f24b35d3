using Synetors.Documents;

namespace Synetors.SyntaxParsing.Parser
{
	/// <summary>
	/// Turns a snapshot of a document into a syntax tree. A language creates its parser
	/// (LanguageBase.Parser); the document asks it for each new tree.
	/// </summary>
	public abstract class ParserBase
	{
		/// <summary>
		/// Parses the snapshot. previousTree is the tree of an earlier snapshot, if any.
		/// </summary>
		internal abstract SyntaxTree Parse(TextDocumentSnapshot snapshot, SyntaxTree previousTree);
	}
}
