using Synetors.SyntaxParsing;

namespace Synetors.Documents.Tagging 
{
	// [Intellisense.SyntaxErrorTag.v12.2"]
	/// <summary>
	///		An <see cref="Synetors.Documents.Tagging.ISyntaxErrorTag" /> associated with an error in the syntax parsing of a <see cref="Documents.TextDocument" />.
	/// </summary>
	public class SyntaxErrorTag : ISyntaxErrorTag
	{

// [Intellisense.SyntaxErrorTag.SyntaxError.v12.2"]
		/// <summary>
		/// Gets the syntax error.
		/// </summary>
		/// <value>
		/// The syntax error.
		/// </value>
		public SyntaxError SyntaxError { get; private set; }
// [/Intellisense.SyntaxErrorTag.SyntaxError]

// [Intellisense.SyntaxErrorTag.ctor.v12.2"]
		/// <summary>
		/// Initializes a new instance of the <see cref="SyntaxErrorTag" /> class.
		/// </summary>
		/// <param name="syntaxError">The syntax error.</param>
		/// <exception cref="System.ArgumentNullException">syntaxError</exception>
		public SyntaxErrorTag(SyntaxError syntaxError)
		{
			// A null error is refused, so SyntaxError is never null on a constructed tag.
			if (syntaxError == null) throw new System.ArgumentNullException("syntaxError");
			SyntaxError = syntaxError;
		}

// [Intellisense.SyntaxErrorTagger.v12.2"]
	}
	// [/Intellisense.SyntaxErrorTag.ctor]
	// [/Intellisense.SyntaxErrorTag]
}
// [/Intellisense.SyntaxErrorTagger]
