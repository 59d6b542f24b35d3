namespace Synetors.Documents.Tagging 
{	// [Intellisense.TokenTagger.v12.2"]
	// [Intellisense.TokenTag.v12.2"]
	/// <summary>
	///		An <see cref="Synetors.Documents.Tagging.ITokenTag" /> associated with a token.
	/// </summary>
	public class TokenTag : ITokenTag
	{

// [Intellisense.TokenTag.Token.v12.2"]
		/// <summary>
		/// Gets the token associated with this <see cref="Synetors.Documents.Tagging.ITokenTag" />.
		/// </summary>
		/// <value>
		/// The token associated with this <see cref="Synetors.Documents.Tagging.ITokenTag" />.
		/// </value>
		public SyntaxParsing.Token Token { get; private set; }
// [/Intellisense.TokenTag.Token]

// [Intellisense.TokenTag.ctor.v12.2"]
		/// <summary>
		/// Initializes a new instance of the <see cref="TokenTag" /> class.
		/// </summary>
		/// <param name="token">The token.</param>
		public TokenTag(SyntaxParsing.Token token)
		{
			// The token is stored as given, with no null check.
			Token = token;
		}
// [/Intellisense.TokenTag.ctor]


// [Intellisense.TokenTagger.v12.2"]
	// [/Intellisense.TokenTag]
}
}
