namespace Synetors.Documents.Parsing
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Synetors.Documents.Parsing.LanguageGenerator", "17.2.0.9000")]
    public sealed partial class TSqlLanguage : Synetors.Documents.Parsing.LanguageBase
    {
        #region Language instance

        private static Synetors.Documents.Parsing.Grammar _grammarInstance;

        private static Synetors.Documents.Parsing.TSqlLanguage _instance;

        public TSqlLanguage() : base(GrammarInstance)
        {
        }

        public static Synetors.Documents.Parsing.TSqlLanguage Instance
        {
            get
            {
                if ((_instance == null))
                {
                    lock ((_syncLock))
                    {
                        if ((_instance == null))
                        {
                            _instance = new Synetors.Documents.Parsing.TSqlLanguage();
                        }
                    }
                }
                return _instance;
            }
        }

        private static Synetors.Documents.Parsing.Grammar GrammarInstance
        {
            get
            {
                if ((_grammarInstance == null))
                {
                    lock ((_syncLock))
                    {
                        if ((_grammarInstance == null))
                        {
                            Synetors.Documents.Parsing.Grammar grammarInstance = new Synetors.Documents.Parsing.Grammar();
                            InitializeGrammarProperties(grammarInstance);
                            CreateLexerStates(grammarInstance);
                            CreateNonTerminalSymbols(grammarInstance);
                            CreateProductions(grammarInstance);
                            CreateSyntaxRules(grammarInstance);
                            grammarInstance.StartSymbol = grammarInstance.NonTerminalSymbols["TSqlScript"];
                            _grammarInstance = grammarInstance;
                        }
                    }
                }
                return _grammarInstance;
            }
        }

        #endregion
    }
}
