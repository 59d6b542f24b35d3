// Stand-ins for the C# and Visual Basic language classes of the suite's separate language
// assemblies, which are absent here (088/137 and 080 hold later versions written for another
// parsing engine). TextDocument only tests a language against these types to pick the
// matching smart-indent provider, so a language class derives from them to get it.
using Synetors.SyntaxParsing;

namespace Synetors.Documents
{
	public abstract class CSharpLanguage : LanguageBase
	{
		protected CSharpLanguage(Grammar grammar) : base(grammar)
		{
		}
	}

	public abstract class VisualBasicLanguage : LanguageBase
	{
		protected VisualBasicLanguage(Grammar grammar) : base(grammar)
		{
		}
	}
}
