#pragma warning disable 1591

namespace Synetors.Documents.Parsing
{
    using System.CodeDom.Compiler;

    [GeneratedCode("Synetors.Documents.Parsing.LanguageGenerator", "13.1.0.9000")]
    public sealed partial class CSharpLanguage : LanguageBase
    {
        private static Grammar _grammarInstance;
        private static CSharpLanguage _instance;

        public CSharpLanguage() : 
                base(GrammarInstance)
        {
        }

        public static CSharpLanguage Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_syncLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new CSharpLanguage();
                        }
                    }
                }
                return _instance;
            }
        }

        private static Grammar GrammarInstance
        {
            get
            {
                if (_grammarInstance == null)
                {
                    lock (_syncLock)
                    {
                        if (_grammarInstance == null)
                        {
                            Grammar grammar = new Grammar();
                            InitializeGrammarProperties(grammar);
                            CreateLexerStates(grammar);
                            CreateNonTerminalSymbols(grammar);
                            CreateProductions(grammar);
                            CreateSyntaxRules(grammar);
                            grammar.StartSymbol = grammar.NonTerminalSymbols["CompilationUnit"];
                            _grammarInstance = grammar;
                        }
                    }
                }
                return _grammarInstance;
            }
        }
    }
}
