/*
 * Checks a grammar toolkit from end to end. The tests read EBNF with embedded header blocks into a
 * Grammar, compile its LALR table, parse documents with it, generate and export code, trace the
 * parser, tag tokens and compute plain-text indentation. Read imports EBNF and fails the test on
 * any import error. Language wraps a Grammar so that its compiled table serves as the language's
 * parse data, and Parsed uses both to set a document's language, load text and parse it. Shape
 * turns a syntax tree into a compact string, so a whole tree can be compared in one assertion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Synetors.Documents;
using Synetors.Documents.Tagging;
using Synetors.SyntaxParsing;
using Synetors.SyntaxParsing.CodeGeneration;
using Synetors.SyntaxParsing.Debugging;
using Synetors.SyntaxParsing.Ebnf;
using Synetors.SyntaxParsing.Exporting;
using Synetors.SyntaxParsing.Parser.LALRParser;
using Xunit;

namespace Synetors.Documents.Tests
{
    public class GrammarTests
    {
        /// <summary>
        /// A small calculator grammar with Expr as its start symbol. A num terminal is matched by a
        /// regular expression, an Expr is terms joined by a literal plus, and a Term is a number or
        /// a bracketed expression.
        /// </summary>
        private const string Calculator = @"?<Grammar><Name>Calc</Name><StartSymbol>Expr</StartSymbol></Grammar>?;
?<TerminalSymbols>
  <TerminalSymbol><Name>num</Name><Value>[0-9]+</Value><Comparison>RegularExpression</Comparison><LanguageElement>NumericLiteral</LanguageElement></TerminalSymbol>
</TerminalSymbols>?;
Expr = Term, { ""+"", Term };
Term = num | ""("", Expr, "")"";
";

        /// <summary>
        /// A language over a grammar read at run time; it hands its compiled table to the
        /// debugger as a generated language class would.
        /// </summary>
        private class Language : LanguageBase
        {
            internal Language(Grammar grammar) : base(grammar) { }

            /// <summary>
            /// Reading Grammar.LALRParseTable yields the grammar's compiled table. Returning true
            /// reports that the table data is available.
            /// </summary>
            protected internal override bool GetLALRParseTableData(out ParseState[] states, out int[] productionLookup, out AmbiguousParseAction[] ambiguousActions)
            {
                LALRParseTable table = this.Grammar.LALRParseTable;
                states = table.States;
                productionLookup = table.ProductionLookup;
                ambiguousActions = table.AmbiguousActions;
                return true;
            }
        }

        private static Grammar Read(string ebnf)
        {
            var grammar = new Grammar();
            // Success must be true, so a grammar with import errors fails the test here rather
            // than later.
            Assert.True(grammar.FromEbnf(ebnf).Success);
            return grammar;
        }

        private static TextDocument Parsed(string text)
        {
            var document = new TextDocument();
            document.Language = new Language(Read(Calculator));
            document.InitializeText(text);
            // The tests read SyntaxTree right after this returns, so Parse is expected to finish
            // before it returns.
            document.Parse();
            return document;
        }

        private static string Shape(SyntaxNode node)
        {
            // Terminals print as their text, or as '!' for an error node. Other nodes print as
            // Symbol(children joined by spaces). A child with empty text still adds a space, which
            // is the space before the last bracket in the expected strings.
            if (node.IsTerminalNode)
                return node.IsErrorNode ? "!" : node.GetText();

            return node.Symbol.Name + "(" + string.Join(" ", node.ChildNodes().Select(Shape)) + ")";
        }

        [Fact]
        public void S04_StateWithoutExitSymbolEndsAtTheLineBreak()
        {
            var grammar = Read(@"?<Grammar><StartSymbol>S</StartSymbol></Grammar>?;
?<TerminalSymbols>
  <TerminalSymbol><Name>rest</Name><Value>[^\r\n]+</Value><Comparison>RegularExpression</Comparison></TerminalSymbol>
</TerminalSymbols>?;
S = { ""a"" | ""#"" | rest };
");
            // A lexer state named comment is entered on '#' and knows only the rest terminal,
            // which matches up to the line end.
            LexerState comment = grammar.LexerStates.Add("comment");
            comment.EnterSymbol = grammar.TerminalSymbols["#"];
            comment.AddSymbol(grammar.TerminalSymbols["rest"]);
            var document = new TextDocument();
            document.Language = new Language(grammar);
            document.InitializeText("a# b\na");

            // After '#', the lexer reads ' b' as rest, gives the line break its own token, reads
            // 'a' in the default state, and ends with an empty token.
            Assert.Equal(new[] { "a", "#", " b", "\n", "a", "" }, document.CurrentSnapshot.GetTokens().Select(t => t.Text));
        }

        [Fact]
        public void S05_EbnfGivesTerminalsRulesAndStartSymbol()
        {
            var grammar = Read(Calculator);

            Assert.Equal("Expr", grammar.StartSymbol.Name);
            // Terminals appear in order of first use: num from the header, then the literals plus,
            // '(' and ')' as the rules mention them.
            Assert.Equal(new[] { "num", "+", "(", ")" }, grammar.TerminalSymbols.Select(t => t.Name));
            Assert.Equal(TerminalSymbolComparison.RegularExpression, grammar.TerminalSymbols["num"].Comparison);

            var expr = grammar.NonTerminalSymbols["Expr"].Rules.Single();
            Assert.Equal(SyntaxRuleType.Concatenation, expr.RuleType);
            // Expr = Term, { "+", Term } is a concatenation of a non-terminal and a repetition.
            Assert.Equal(new[] { SyntaxRuleType.NonTerminal, SyntaxRuleType.Repetition }, expr.GetRules().Select(r => r.RuleType).ToArray());
            Assert.Equal(SyntaxRuleType.Alternation, grammar.NonTerminalSymbols["Term"].Rules.Single().RuleType);
        }

        [Theory]
        [InlineData("A = \"a\"\n", EbnfParseErrorReason.MissingEndOfStatement, 1, 5)]
        [InlineData("A = \"a\";\nB = \"b\"\n", EbnfParseErrorReason.MissingEndOfStatement, 2, 5)]
        [InlineData("A = \"a\";\nB = \"b\"", EbnfParseErrorReason.MissingEndOfStatement, 2, 5)]
        [InlineData("A = \"a\";\nB = A \"b\";\n", EbnfParseErrorReason.MissingOperator, 2, 7)]
        [InlineData("A = B;\n", EbnfParseErrorReason.UndeclaredReference, 1, 5)]
        public void S05_EbnfErrorsNameTheirReasonAndLine(string ebnf, EbnfParseErrorReason reason, int line, int column)
        {
            EbnfParseResult result = new Grammar().FromEbnf(ebnf);

            Assert.False(result.Success);
            Assert.Contains(result.Errors, e => e.Reason == reason && e.Line == line && e.Column == column);
        }

        [Fact]
        public void S05_LeadingOperatorIsReportedWithoutHanging()
        {
            // The import runs on the thread pool, so a hang shows up as a failed Wait after 10
            // seconds rather than a stuck test run.
            var import = Task.Run(() => new Grammar().FromEbnf("A = , \"a\" | \"b\";\n"));

            Assert.True(import.Wait(10000));
            Assert.Contains(import.Result.Errors, e => e.Reason == EbnfParseErrorReason.MissingOperand);
        }

        [Fact]
        public void S05_ExceptionInsideAnAlternationStaysWithItsOperand()
        {
            // The exception "a" - "b" binds tighter than |, so the middle operand becomes a single
            // Conjunction between two terminals.
            var grammar = Read("A = \"c\" | \"a\" - \"b\" | \"d\";\n");

            var alternation = grammar.NonTerminalSymbols["A"].Rules.Single();
            Assert.Equal(SyntaxRuleType.Alternation, alternation.RuleType);
            Assert.Equal(new[] { SyntaxRuleType.Terminal, SyntaxRuleType.Conjunction, SyntaxRuleType.Terminal }, alternation.GetRules().Select(r => r.RuleType).ToArray());
        }

        [Fact]
        public void S05_ExceptionBeforeAnOperatorStaysWithItsOperand()
        {
            // The exception comes first here and still forms one Conjunction, followed by the
            // terminal "c".
            var alternation = Read("A = \"a\" - \"b\" | \"c\";\n").NonTerminalSymbols["A"].Rules.Single();
            Assert.Equal(SyntaxRuleType.Alternation, alternation.RuleType);
            Assert.Equal(new[] { SyntaxRuleType.Conjunction, SyntaxRuleType.Terminal }, alternation.GetRules().Select(r => r.RuleType).ToArray());
        }

        [Fact]
        public void S06_CompiledTableAcceptsAfterTheStartSymbol()
        {
            var grammar = Read(Calculator);
            LALRParseTable table = grammar.LALRParseTable;

            Assert.True(table.States.Length > 5);
            // Actions is indexed by symbol Id, so this finds a state that accepts on end of
            // stream.
            Assert.Contains(table.States, s => s.Actions[grammar.EndOfStreamSymbol.Id].ActionType == ActionType.Accept);
            Assert.Null(table.AmbiguousActions);
        }

        [Fact]
        public void S06_AmbiguousGrammarReportsConflicts()
        {
            // E = E, "+", E is ambiguous: n+n+n can group from either side.
            var grammar = Read("?<Grammar><StartSymbol>E</StartSymbol></Grammar>?;\nE = E, \"+\", E | \"n\";\n");
            var parameters = new LanguageGenerationParams(grammar, "E", null, true) { AllowConflicts = false };

            HashSet<Conflict> conflicts;
            // The returned table is not used. Only the conflict set is checked, and it must
            // contain a conflict on '+'.
            Grammar.CreateLALRParseTable(parameters, Guid.Empty, null, out conflicts);

            Assert.NotNull(conflicts);
            Assert.Contains(conflicts, c => c.TerminalSymbol.Name == "+");
        }

        [Fact]
        public void S06_ReimportedGrammarCompilesAgain()
        {
            var grammar = Read(Calculator);
            // Reading the table compiles the grammar first, so the re-import has to replace a
            // grammar that is already compiled.
            Assert.NotNull(grammar.LALRParseTable);
            Assert.True(grammar.FromEbnf(Calculator.Replace("\"+\"", "\"-\"")).Success);

            var document = new TextDocument();
            document.Language = new Language(grammar);
            // The new '-' literal must parse, which shows the table was rebuilt from the new
            // rules.
            document.InitializeText("1-2");
            document.Parse();

            Assert.Equal("Expr(Term(1) - Term(2) )", Shape(document.SyntaxTree.RootNode));
        }

        [Fact]
        public void S06_CompiledGrammarRefusesAStateOrSymbolWithoutAddingIt()
        {
            var grammar = Read(Calculator);
            // Reading the table compiles the grammar, and after that every change below must
            // throw.
            Assert.NotNull(grammar.LALRParseTable);

            Assert.ThrowsAny<Exception>(() => grammar.LexerStates.Add("late"));
            Assert.ThrowsAny<Exception>(() => grammar.TerminalSymbols.Add("late", "late", TerminalSymbolComparison.Literal));
            Assert.ThrowsAny<Exception>(() => grammar.NonTerminalSymbols.Add("late"));
            Assert.ThrowsAny<Exception>(() => grammar.TerminalSymbols.Clear());

            // The refused calls must leave nothing behind: no new state or symbol, and the
            // terminals not emptied by Clear.
            Assert.False(grammar.LexerStates.Exists("late"));
            Assert.False(grammar.NonTerminalSymbols.Exists("late"));
            Assert.Equal(new[] { "num", "+", "(", ")" }, grammar.TerminalSymbols.Select(t => t.Name));
        }

        [Fact]
        public void S07_DocumentParsesIntoSyntaxTree()
        {
            var root = Parsed("1 + (2+3)").SyntaxTree.RootNode;

            Assert.Equal("Expr(Term(1) + Term(( Expr(Term(2) + Term(3)) )) )", Shape(root));
            Assert.False(root.HasErrors);
        }

        [Fact]
        public void S07_NodeTextLeavesOutOnlyTheLeadingSpace()
        {
            // ElementAt(2) is the second Term, after Term(1) and '+'.
            var term = Parsed("1 + (2+3)").SyntaxTree.RootNode.ChildNodes().ElementAt(2);

            // The node's text starts at '(' although a space comes before it in the source.
            Assert.Equal("(2+3)", term.GetText());
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void S07_ParseAsyncHandsTheTreeBackToTheCallersContext(bool callerHasContext)
        {
            var document = new TextDocument();
            document.Language = new Language(Read(Calculator));
            document.InitializeText("1+2");
            var parsed = new ManualResetEventSlim();
            // The handler is attached before parsing starts, so the SyntaxTree change cannot fire
            // unseen.
            document.PropertyChanged += (sender, e) => { if (e.PropertyName == "SyntaxTree") parsed.Set(); };

            var context = SynchronizationContext.Current;
            // ParseAsync is started under a plain SynchronizationContext or under none. The
            // caller's context is put back right after, so the test thread is left unchanged.
            SynchronizationContext.SetSynchronizationContext(callerHasContext ? new SynchronizationContext() : null);
            try
            {
                document.ParseAsync();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }

            Assert.True(parsed.Wait(10000));
            Assert.Equal("Expr(Term(1) + Term(2) )", Shape(document.SyntaxTree.RootNode));
        }

        [Fact]
        public void S07_SyntaxErrorIsReportedAtItsPosition()
        {
            var root = Parsed("1 + + 2").SyntaxTree.RootNode;

            SyntaxError error = root.DescendantErrors().Single();
            // In '1 + + 2', offset 3 is the space just before the second '+'. The error node sits
            // under a Term, where a number or '(' belongs.
            Assert.Equal(3, error.Node.OverallOffset);
            Assert.Equal("Term", error.Node.Parent.Symbol.Name);
        }

        [Fact]
        public void S08_GeneratesLanguageClass()
        {
            // The generated code is checked by three lines it must contain: the class header, the
            // repetition in Expr, and the adding of parse states.
            string code = LanguageGenerator.GenerateClass(Read(Calculator), "CalcLanguage", true);

            Assert.Contains("public sealed class CalcLanguage : LanguageBase", code);
            Assert.Contains("nts.Rules[0].GetRules().AddRepetitionRule(0, null);", code);
            Assert.Contains("stateList.Add( new ParseState(symbolIds, actions) );", code);
        }

        [Fact]
        public void S08_ExportedEbnfReadsBackToTheSameGrammar()
        {
            var stream = new MemoryStream();
            // Exports with null as the second argument into a memory stream. The bytes are read
            // back as ASCII and imported again.
            new EbnfExporter().Export(Read(Calculator), null, stream);

            var copy = Read(Encoding.ASCII.GetString(stream.ToArray()));
            Assert.Equal(new[] { "num", "+", "(", ")" }, copy.TerminalSymbols.Select(t => t.Name));
            Assert.Equal("Expr", copy.StartSymbol.Name);
        }

        [Fact]
        public void S08_DebuggerTracesEachParseAction()
        {
            var debugger = new LALRParserDebugger(new Language(Read(Calculator)));

            // The trace lists the stack items in order: the first shifts the num token '1', and
            // the last is the accept.
            LALRParseStackItem[] trace = debugger.Parse("1+2");

            Assert.Equal(ActionType.Shift, trace[0].Action.InternalAction.ActionType);
            Assert.Equal("num", trace[0].Symbol.Name);
            Assert.Equal(ActionType.Accept, trace.Last().Action.InternalAction.ActionType);
        }

        [Fact]
        public void S09_TaggersClassifyTokensAndMarkErrors()
        {
            // '1 + (2' has no closing bracket, so one error is expected at offset 6, the end of
            // the text.
            var document = Parsed("1 + (2");
            var snapshot = document.CurrentSnapshot;
            var spans = new NormalizedSnapshotSpanCollection(new[] { new SnapshotSpan(snapshot, 0, snapshot.Length) });

            var classes = document.CreateTagAggregator<IClassificationTag>().GetTags(spans).ToList();
            // The first classified token is '1', tagged through the NumericLiteral element given
            // to num in the header.
            Assert.Equal(ClassificationType.NumericLiteral.Name, classes[0].Tag.ClassificationType.Name);

            var error = document.CreateTagAggregator<ISyntaxErrorTag>().GetTags(spans).Single();
            Assert.Equal(6, error.Span.Offset);
        }

        [Theory]
        [InlineData("  abc\n", 0, 2)]
        [InlineData("  abc\n", 1, 2)]
        [InlineData("  abc\ndef\n", 1, 0)]
        public void S09_PlainTextKeepsTheLineIndent(string text, int lineIndex, int expected)
        {
            var document = new TextDocument();
            document.InitializeText(text);
            // No language is set, yet document.Language is not null and supplies the indent
            // service.
            var indent = (IIndentServiceProvider)document.Language.ServicesManager.GetService(CoreServiceTypes.IndentServiceProviderType);

            // The empty line after '  abc' takes the two-space indent of the line above, while
            // 'def' on its own line has none and gives 0.
            Assert.Equal(expected, indent.CalculateLineIndent(document, lineIndex));
        }
    }
}
