using System.CodeDom.Compiler;
using Synetors.Documents.Parsing;

namespace Synetors.Documents.Parsing
{
	/// <summary>
	/// Implementation of <see cref="CSharpLanguage"/> that parses C# files.
	/// </summary>
	[GeneratedCode("Synetors.Documents.Parsing.LanguageGenerator", "13.1.0.9000")]
	public sealed partial class CSharpLanguage : LanguageBase
	{
		private static Grammar _grammarInstance;
		private static CSharpLanguage _instance;

		#region Constructor

		/// <summary>
		/// Initializes a new instance of <see cref="CSharpLanguage"/>.
		/// </summary>
		public CSharpLanguage()
			: base( GrammarInstance )
		{
		}

		#endregion 

		#region Singleton Instance

		/// <summary>
		/// Returns a singleton instance of <see cref="CSharpLanguage"/>.
		/// </summary>
		public static CSharpLanguage Instance
		{
			get
			{
				if ( _instance == null )
				{
					lock ( _syncLock )
					{
						if ( _instance == null )
						{
							_instance = new CSharpLanguage();
						}
					}
				}
				return _instance;
			}
		}

		#endregion // Singleton Instance

		#region GrammarInstance

		private static Grammar GrammarInstance
		{
			get
			{
				if ( _grammarInstance == null )
				{
					lock ( _syncLock )
					{
						if ( _grammarInstance == null )
						{
							Grammar grammar = new Grammar();

							InitializeGrammarProperties( grammar );
							CreateLexerStates( grammar );
							CreateNonTerminalSymbols( grammar );
							CreateProductions( grammar );
							CreateSyntaxRules( grammar );

							grammar.StartSymbol = grammar.NonTerminalSymbols[ "CompilationUnit" ];

							_grammarInstance = grammar;
						}
					}
				}
				return _grammarInstance;
			}
		}

		#endregion // GrammarInstance
	}
}
