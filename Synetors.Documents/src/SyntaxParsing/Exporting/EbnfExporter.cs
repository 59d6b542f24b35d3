/*
 * Serializes a Grammar into EBNF text in the symbols of a given EbnfParserNotation and writes it
 * to a file path or a writable stream. Every public Export overload funnels into ExportHelper,
 * which builds the whole text in one StringBuilder by appending up to four sections in a fixed
 * order: grammar properties, terminal symbol declarations, lexer state declarations and
 * non-terminal rules. Rule bodies are written by a family of mutually recursive Write*Rule
 * methods, each of which returns false when the rule is not its type so that the caller can try
 * the next one. Parentheses are inserted by comparing the precedence of a rule with that of its
 * parent rule.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using Synetors.SyntaxParsing.Ebnf;

namespace Synetors.SyntaxParsing.Exporting
{
    /// <summary>
    /// Holds no state between calls, so one instance can be reused for any number of exports; all
    /// output is assembled per call in a local StringBuilder.
    /// </summary>
    public class EbnfExporter
    {
        #region Constants

        /// <summary>
        /// XML-like tag names that wrap the grammar property, terminal symbol and lexer state
        /// sections inside the notation's special sequences.
        /// </summary>
        public const string XmlTagNameGrammar = "Grammar";
        public const string XmlTagNameTerminalSymbols = "TerminalSymbols";
        public const string XmlTagNameLexerStates = "LexerStates";

        /// <summary>
        /// Produces an element such as "&lt;Name&gt;Expr&lt;/Name&gt;" for {0}=Name and {1}=Expr;
        /// the value is inserted as given, so callers escape it first where needed.
        /// </summary>
        private const string XmlTagValueFormat = "<{0}>{1}</{0}>";
        private const string XmlTagOpenFormat = "<{0}>";
        private const string XmlTagCloseFormat = "</{0}>";
        private const string SPACE = " ";
        /// <summary>
        /// One indentation level is two spaces, so a declaration child nested twice is prefixed
        /// with four spaces.
        /// </summary>
        private const string TAB = "  ";

        #endregion // Constants

        #region Public Methods

        #region Export

        /// <summary>
        /// Uses the defaults: ASCII encoding and all grammar categories.
        /// </summary>
        public void Export(Grammar grammar, EbnfParserNotation notation, string path)
        {
            Export(grammar, notation, path, Encoding.ASCII, GrammarCategories.All);
        }

        public void Export(Grammar grammar, EbnfParserNotation notation, string path, GrammarCategories categories)
        {
            Export(grammar, notation, path, Encoding.ASCII, categories);
        }

        /// <summary>
        /// The full text is built in memory before anything is written, so an exception during
        /// building leaves the target file untouched.
        /// </summary>
        public void Export(Grammar grammar, EbnfParserNotation notation, string path, Encoding encoding, GrammarCategories categories)
        {
            string source = this.ExportHelper(grammar, notation, categories);
            // File.WriteAllText creates the file or overwrites it completely; it is not appended
            // to.
            File.WriteAllText(path, source, encoding);
        }

        public void Export(Grammar grammar, EbnfParserNotation notation, Stream stream)
        {
            Export(grammar, notation, stream, Encoding.ASCII, GrammarCategories.All);
        }

        public void Export(Grammar grammar, EbnfParserNotation notation, Stream stream, Encoding encoding)
        {
            Export(grammar, notation, stream, encoding, GrammarCategories.All);
        }

        /// <summary>
        /// Validates the stream and encoding before building the text; the stream is written at its
        /// current position and is neither flushed nor closed here, which stays the caller's job.
        /// </summary>
        public void Export(Grammar grammar, EbnfParserNotation notation, Stream stream, Encoding encoding, GrammarCategories categories)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");

            if (encoding == null)
                throw new ArgumentNullException("encoding");

            if (!stream.CanWrite)
                throw new Exception("Stream is not writeable.");

            string source = this.ExportHelper(grammar, notation, categories);
            // The text is encoded in one block and written with a single Write call covering the
            // whole buffer.
            byte[] values = encoding.GetBytes(source);
            stream.Write(values, 0, values.Length);
        }

        #endregion // Export

        #region ExportHelper

        /// <summary>
        /// Builds the complete export text; each section writer appends to the same builder, so the
        /// order of the checks below fixes the order of the sections in the output.
        /// </summary>
        private string ExportHelper(Grammar grammar, EbnfParserNotation notation, GrammarCategories categories)
        {
            StringBuilder sb = new StringBuilder();

            // A null notation falls back to the standard EBNF definition, so callers may pass
            // null.
            if (notation == null)
                notation = EbnfParserNotation.EbnfDefinition;

            // Each check requires every bit of the category flag to be set, so a section is
            // written only when the caller's categories fully include it.
            if ((categories & GrammarCategories.GrammarProperties) == GrammarCategories.GrammarProperties)
                this.WriteGrammarSpecialSequence(grammar, notation, sb);

            if ((categories & GrammarCategories.TerminalSymbolDeclarations) == GrammarCategories.TerminalSymbolDeclarations)
                this.WriteTerminalSymbolDeclarations(grammar, notation, sb);

            if ((categories & GrammarCategories.LexerStateDeclarations) == GrammarCategories.LexerStateDeclarations)
                this.WriteLexerStateDeclarations(grammar, notation, sb);

            if ((categories & GrammarCategories.NonTerminalSymbolDeclarations) == GrammarCategories.NonTerminalSymbolDeclarations)
                this.WriteNonTerminalSymbolDeclarations(grammar, notation, sb);

            return sb.ToString();
        }

        /// <summary>
        /// Writes the grammar-level settings as one special-sequence block; settings at their
        /// default value are left out so that the output only carries what differs.
        /// </summary>
        private void WriteGrammarSpecialSequence(Grammar grammar, EbnfParserNotation notation, StringBuilder sb)
        {
            string specialSequence = notation.SpecialSequenceSymbol;

            string grammarTagOpen = string.Format(XmlTagOpenFormat, XmlTagNameGrammar);
            string grammarTagClose = string.Format(XmlTagCloseFormat, XmlTagNameGrammar);

            string name = grammar.Name;
            NewLineSequence newLineSequence = grammar.NewLineSequence;
            string whitespacePattern = Escape(notation, grammar.WhitespacePattern);
            string whitespaceSymbolName = Escape(notation, grammar.WhitespaceSymbolName);
            string newLineSymbolName = Escape(notation, grammar.NewLineSymbolName);

            // Returns without writing anything when all properties are at their defaults; a
            // whitespace pattern equal to [ \t]+ counts as the default, and the comparison is made
            // against the escaped value.
            if (string.IsNullOrEmpty(name) &&
                newLineSequence == NewLineSequence.None &&
                ((string.IsNullOrEmpty(whitespacePattern) || whitespacePattern.Equals("[ \\t]+")) &&
                string.IsNullOrEmpty(whitespaceSymbolName) &&
                string.IsNullOrEmpty(newLineSymbolName) &&
                grammar.StartSymbol == null)) return;

            // The block opens with the special sequence symbol directly followed by "<Grammar>" on
            // its own line.
            sb.AppendLine(string.Format("{0}{1}", specialSequence, grammarTagOpen));

            if (!string.IsNullOrEmpty(name))
            {
                sb.Append(TAB); sb.AppendLine(string.Format(XmlTagValueFormat, "Name", grammar.Name));
            }

            if (grammar.StartSymbol != null)
            {
                sb.Append(TAB); sb.AppendLine(string.Format(XmlTagValueFormat, "StartSymbol", grammar.StartSymbol.Name));
            }

            if (newLineSequence != NewLineSequence.None)
            {
                sb.Append(TAB); sb.AppendLine(string.Format(XmlTagValueFormat, "NewLineSequence", newLineSequence.ToString()));
            }

            if (!string.IsNullOrEmpty(whitespacePattern) && !whitespacePattern.Equals("[ \\t]+"))
            {
                sb.Append(TAB); sb.AppendLine(string.Format(XmlTagValueFormat, "WhitespacePattern", whitespacePattern));
            }

            if (!string.IsNullOrEmpty(whitespaceSymbolName))
            {
                sb.Append(TAB); sb.AppendLine(string.Format(XmlTagValueFormat, "WhitespaceSymbolName", whitespaceSymbolName));
            }

            if (!string.IsNullOrEmpty(newLineSymbolName))
            {
                sb.Append(TAB); sb.AppendLine(string.Format(XmlTagValueFormat, "NewLineSymbolName", newLineSymbolName));
            }

            // Closing tag, then the special sequence symbol and the end-of-statement symbol, then
            // an empty line separating the block from the next section.
            sb.Append(grammarTagClose);
            sb.AppendLine(string.Format("{0}{1}", specialSequence, notation.EndOfStatementSymbol));
            sb.AppendLine();
        }

        /// <summary>
        /// Writes a commented header and a LexerStates special sequence holding one indented block
        /// per lexer state; nothing is written when the grammar has no lexer states.
        /// </summary>
        private void WriteLexerStateDeclarations(Grammar grammar, EbnfParserNotation notation, StringBuilder sb)
        {
            if (!grammar.HasLexerStates)
                return;

            sb.AppendLine();
            sb.AppendLine(string.Format("{0} LexerState declarations {1}", notation.CommentBlockOpeningSymbol, notation.CommentBlockClosingSymbol));
            sb.Append(notation.SpecialSequenceSymbol);
            sb.AppendLine("<LexerStates>");
            sb.AppendLine();

            // States are written in the order the grammar's collection enumerates them.
            foreach (LexerState lexerState in grammar.LexerStates)
            {
                this.WriteLexerStateDeclaration(lexerState, notation, sb);
            }

            // The closing tag is followed by a space, the special sequence symbol and the
            // end-of-statement symbol, ending the special sequence as a statement.
            sb.Append("</LexerStates>");
            sb.AppendLine(string.Format("{0}{1}{2}", SPACE, notation.SpecialSequenceSymbol, notation.EndOfStatementSymbol));
        }

        /// <summary>
        /// Writes one LexerState block: its name, enter and exit symbol names, then one Symbol
        /// element per name, each nested two levels deep.
        /// </summary>
        private void WriteLexerStateDeclaration(LexerState lexerState, EbnfParserNotation notation, StringBuilder sb)
        {
            string enterSymbol = null;
            string exitSymbol = null;
            List<string> symbols = null;
            // GetNames fills all three outputs at once; the symbol list drives the loop below, so
            // it must not come back null.
            lexerState.GetNames(out enterSymbol, out exitSymbol, out symbols);

            sb.Append(TAB); sb.AppendLine("<LexerState>");
            sb.Append(TAB); sb.Append(TAB); sb.AppendLine(string.Format(XmlTagValueFormat, "Name", lexerState.Name));
            sb.Append(TAB); sb.Append(TAB); sb.AppendLine(string.Format(XmlTagValueFormat, "EnterSymbol", enterSymbol));
            sb.Append(TAB); sb.Append(TAB); sb.AppendLine(string.Format(XmlTagValueFormat, "ExitSymbol", exitSymbol));

            // Symbol names are written unescaped, one element per entry and in list order.
            foreach (string symbol in symbols)
            {
                sb.Append(TAB); sb.Append(TAB); sb.AppendLine(string.Format(XmlTagValueFormat, "Symbol", symbol));
            }

            sb.Append(TAB); sb.AppendLine("</LexerState>");
            sb.AppendLine();
        }

        /// <summary>
        /// Writes the TerminalSymbols special sequence; the early return checks the count of all
        /// terminals, so when none are explicitly named only an empty wrapper with its header is
        /// written.
        /// </summary>
        private void WriteTerminalSymbolDeclarations(Grammar grammar, EbnfParserNotation notation, StringBuilder sb)
        {
            if ( grammar.TerminalSymbols.Count == 0 )
                return;

            sb.AppendLine();
            sb.AppendLine(string.Format("{0} TerminalSymbol declarations {1}", notation.CommentBlockOpeningSymbol, notation.CommentBlockClosingSymbol));
            sb.Append(notation.SpecialSequenceSymbol);
            sb.AppendLine("<TerminalSymbols>");
            sb.AppendLine();

            foreach (TerminalSymbol terminalSymbol in grammar.TerminalSymbols)
            {
                // Terminals without an explicit name get no declaration here; WriteTerminalRule
                // writes them inline as quoted values instead.
                if (!terminalSymbol.IsExplicitlyNamed)
                    continue;

                this.WriteTerminalSymbolDeclaration(terminalSymbol, notation, sb);
            }

            sb.Append("</TerminalSymbols>");
            sb.AppendLine(string.Format("{0}{1}{2}", SPACE, notation.SpecialSequenceSymbol, notation.EndOfStatementSymbol));
        }

        /// <summary>
        /// Writes one TerminalSymbol block; Name and Value always appear, while the other
        /// properties appear only when they differ from their defaults.
        /// </summary>
        private void WriteTerminalSymbolDeclaration(TerminalSymbol terminalSymbol, EbnfParserNotation notation, StringBuilder sb)
        {
            sb.Append(TAB); sb.AppendLine("<TerminalSymbol>");

            string name = Escape(notation, terminalSymbol.Name);

            sb.Append(TAB); sb.Append(TAB); sb.AppendLine(string.Format(XmlTagValueFormat, "Name", terminalSymbol.Name));

            string value = Escape(notation, terminalSymbol.Value);

            sb.Append(TAB); sb.Append(TAB); sb.AppendLine(string.Format(XmlTagValueFormat, "Value", value));

            TerminalSymbolComparison comparison = terminalSymbol.Comparison;

            // Same comparison is the default and is not written; any other value is written by its
            // enum name.
            if (comparison != TerminalSymbolComparison.Same)
            {
                sb.Append(TAB); sb.Append(TAB); sb.AppendLine(string.Format(XmlTagValueFormat, "Comparison", comparison.ToString()));
            }

            string lookahead = Escape(notation, terminalSymbol.Lookahead);

            // Lookahead and BoundaryPattern are escaped first and then omitted when the escaped
            // result is null or empty.
            if (!string.IsNullOrEmpty(lookahead))
            {
                sb.Append(TAB); sb.Append(TAB); sb.AppendLine(string.Format(XmlTagValueFormat, "Lookahead", lookahead));
            }

            string boundaryPattern = Escape(notation, terminalSymbol.BoundaryPattern);

            if (!string.IsNullOrEmpty(boundaryPattern))
            {
                sb.Append(TAB); sb.Append(TAB); sb.AppendLine(string.Format(XmlTagValueFormat, "BoundaryPattern", boundaryPattern));
            }

            LanguageElement languageElement = terminalSymbol.LanguageElement;

            // None is the default language element and is omitted.
            if (languageElement != LanguageElement.None)
            {
                sb.Append(TAB); sb.Append(TAB); sb.AppendLine(string.Format(XmlTagValueFormat, "LanguageElement", languageElement.ToString()));
            }

            bool consumeText = terminalSymbol.ConsumesText;

            // Only the non-default false is written; string.Format renders the bool as "False".
            if (consumeText == false)
            {
                sb.Append(TAB); sb.Append(TAB); sb.AppendLine(string.Format(XmlTagValueFormat, "ConsumesText", false));
            }

            sb.Append(TAB); sb.AppendLine("</TerminalSymbol>");
            sb.AppendLine();
        }

        /// <summary>
        /// Writes every non-terminal as a rule statement after a comment header, with the start
        /// symbol first so that it leads the rule list.
        /// </summary>
        private void WriteNonTerminalSymbolDeclarations(Grammar grammar, EbnfParserNotation notation, StringBuilder sb)
        {
            if ( grammar.NonTerminalSymbols.Count == 0 )
                return;

            sb.AppendLine();
            sb.AppendLine(string.Format("{0} NonTerminalSymbol declarations {1}", notation.CommentBlockOpeningSymbol, notation.CommentBlockClosingSymbol));

            // A start symbol is written even when it is not in the NonTerminalSymbols collection.
            if (grammar.StartSymbol != null)
            {
                this.WriteNonTerminalSymbolDeclaration(grammar, notation, grammar.StartSymbol, sb);
            }

            foreach (NonTerminalSymbol nts in grammar.NonTerminalSymbols)
            {
                // Skipping by reference equality keeps the start symbol from being written a
                // second time.
                if (nts == grammar.StartSymbol)
                    continue;

                this.WriteNonTerminalSymbolDeclaration(grammar, notation, nts, sb);
            }

            sb.AppendLine();
        }

        /// <summary>
        /// Writes one statement "Name &lt;assignment&gt; body&lt;end-of-statement&gt;"; a priority
        /// flag comes first as a separate special-sequence line before the statement.
        /// </summary>
        private void WriteNonTerminalSymbolDeclaration(Grammar grammar, EbnfParserNotation notation, NonTerminalSymbol nts, StringBuilder sb)
        {
            string specialSequence = notation.SpecialSequenceSymbol;

            if (nts.HasPriority)
            {
                // The special sequence symbol is written on both sides of the tag, so the whole
                // flag reads as one special sequence.
                sb.AppendLine(string.Format("{0}<HasPriority>true</HasPriority>{0}", specialSequence));
            }

            sb.AppendFormat("{0} {1} ", nts.Name, notation.AssignmentSymbol);

            this.WriteRules(grammar, notation, nts, sb);

            sb.AppendLine(notation.EndOfStatementSymbol);
        }

        /// <summary>
        /// Writes the body of each rule in the symbol's collection by trying every writer in turn;
        /// a null parent means a top-level rule, which never gets grouping parentheses.
        /// </summary>
        private void WriteRules(Grammar grammar, EbnfParserNotation notation, NonTerminalSymbol nts, StringBuilder sb)
        {
            SyntaxRulesCollection rules = nts.Rules;

            foreach (SyntaxRuleBase rule in rules)
            {
                // The order of the checks matters only where one rule type derives from another;
                // the first writer whose cast succeeds writes the rule, and the rest are skipped.
                if (this.WriteTerminalRule(grammar, notation, rule, sb))
                    continue;

                if (this.WriteNonTerminalRule(grammar, notation, rule, sb))
                    continue;

                if (this.WriteConcatenationRule(grammar, notation, rule, null, sb))
                    continue;

                if (this.WriteAlternationRule(grammar, notation, rule, null, sb))
                    continue;

                if (this.WriteRepetitionRule(grammar, notation, rule, null, sb))
                    continue;

                // The last writer in the chain; when it also rejects the rule, nothing is appended
                // for that rule.
                this.WriteConjunctionRule(grammar, notation, rule, null, sb);
            }
        }

        /// <summary>
        /// Writes a terminal reference: the declared name when the terminal was declared
        /// explicitly, otherwise its raw value between quote symbols.
        /// </summary>
        private bool WriteTerminalRule(Grammar grammar, EbnfParserNotation notation, SyntaxRuleBase rule, StringBuilder sb)
        {
            TerminalRule terminalRule = rule as TerminalRule;

            if (terminalRule == null)
                return false;

            TerminalSymbol terminalSymbol = terminalRule.TerminalSymbol;
            string name = terminalSymbol.Name;
            // The inline value is not escaped, so a value containing the quote symbol is written
            // as it is; for example a value abc with the quote symbol as Q becomes QabcQ.
            string terminalStatement = terminalSymbol.IsExplicitlyNamed ? name : string.Format("{0}{1}{0}", notation.QuoteSymbol, terminalSymbol.Value);
            sb.Append(terminalStatement);

            return true;
        }

        /// <summary>
        /// Writes a non-terminal reference by name only; its own rules are written in its own
        /// statement, so recursive grammars do not loop here.
        /// </summary>
        private bool WriteNonTerminalRule(Grammar grammar, EbnfParserNotation notation, SyntaxRuleBase rule, StringBuilder sb)
        {
            NonTerminalRule nonTerminalRule = rule as NonTerminalRule;

            if (nonTerminalRule == null)
                return false;

            NonTerminalSymbol nts = nonTerminalRule.NonTerminalSymbol;
            sb.Append(nts.Name);

            return true;
        }

        /// <summary>
        /// Writes the children joined by the concatenation operator, with parentheses when the
        /// parent binds tighter.
        /// </summary>
        private bool WriteConcatenationRule(Grammar grammar, EbnfParserNotation notation, SyntaxRuleBase rule, SyntaxRule parent, StringBuilder sb)
        {
            ConcatenationRule concatenationRule = rule as ConcatenationRule;

            if (concatenationRule == null)
                return false;

            // A parent with a lower precedence value than the child needs parentheses; for a
            // concatenation (3) inside an alternation (4), 4 < 3 is false, so no parentheses are
            // added.
            bool requiresBlock = EbnfExporter.GetPrecedence(parent) < EbnfExporter.GetPrecedence(concatenationRule);

            if (requiresBlock)
                sb.Append(notation.GroupingBlockOpeningSymbol);

            for (int i = 0, count = concatenationRule.Rules.Count; i < count; i++)
            {
                bool isFirst = (i == 0);

                // The separator is the operator followed by a space, with no space before it,
                // giving a shape like "a, b" when the operator is a comma.
                if (!isFirst)
                    sb.Append(string.Format("{0}{1}", notation.ConcatenationOperatorSymbol, SPACE));

                SyntaxRuleBase childRule = concatenationRule.Rules[i];

                if (this.WriteTerminalRule(grammar, notation, childRule, sb))
                    continue;

                if (this.WriteNonTerminalRule(grammar, notation, childRule, sb))
                    continue;

                // The current concatenation becomes the parent of nested rules, so a nested
                // alternation (4) inside it (3) is parenthesized because 3 < 4.
                if (this.WriteConcatenationRule(grammar, notation, childRule, concatenationRule, sb))
                    continue;

                if (this.WriteAlternationRule(grammar, notation, childRule, concatenationRule, sb))
                    continue;

                if (this.WriteRepetitionRule(grammar, notation, childRule, concatenationRule, sb))
                    continue;

                this.WriteConjunctionRule(grammar, notation, childRule, concatenationRule, sb);
            }

            if (requiresBlock)
                sb.Append(notation.GroupingBlockClosingSymbol);

            return true;
        }

        /// <summary>
        /// Writes the children joined by the alternation operator with a space on each side, adding
        /// parentheses when the parent binds tighter.
        /// </summary>
        private bool WriteAlternationRule(Grammar grammar, EbnfParserNotation notation, SyntaxRuleBase rule, SyntaxRule parent, StringBuilder sb)
        {
            AlternationRule alternationRule = rule as AlternationRule;

            if (alternationRule == null)
                return false;

            // An alternation has the highest value, 4, so it gets parentheses inside any known
            // rule type other than another alternation; at top level the parent is null and maps
            // to 100, so none are added.
            bool requiresBlock = EbnfExporter.GetPrecedence(parent) < EbnfExporter.GetPrecedence(alternationRule);

            if (requiresBlock)
                sb.Append(notation.GroupingBlockOpeningSymbol);

            for (int i = 0, count = alternationRule.Rules.Count; i < count; i++)
            {
                bool isFirst = (i == 0);

                // In the format, {1} is the space and {0} the operator, giving " | " when the
                // operator is a bar.
                if (!isFirst)
                    sb.Append(string.Format("{1}{0}{1}", notation.AlternationOperatorSymbol, SPACE));

                SyntaxRuleBase childRule = alternationRule.Rules[i];

                if (this.WriteTerminalRule(grammar, notation, childRule, sb))
                    continue;

                if (this.WriteNonTerminalRule(grammar, notation, childRule, sb))
                    continue;

                if (this.WriteConcatenationRule(grammar, notation, childRule, alternationRule, sb))
                    continue;

                if (this.WriteAlternationRule(grammar, notation, childRule, alternationRule, sb))
                    continue;

                if (this.WriteRepetitionRule(grammar, notation, childRule, alternationRule, sb))
                    continue;

                this.WriteConjunctionRule(grammar, notation, childRule, alternationRule, sb);
            }

            if (requiresBlock)
                sb.Append(notation.GroupingBlockClosingSymbol);

            return true;
        }

        /// <summary>
        /// Writes a repetition or optional rule as an optional count and repetition operator prefix
        /// followed by its children, inside either the optional, repetition or grouping brackets,
        /// depending on the minimum and maximum occurrences.
        /// </summary>
        private bool WriteRepetitionRule(Grammar grammar, EbnfParserNotation notation, SyntaxRuleBase rule, SyntaxRule parent, StringBuilder sb)
        {
            RepetitionRuleBase bodyRule = rule as RepetitionRuleBase;

            if (bodyRule == null)
                return false;

            // Only a RepetitionRule carries explicit bounds; any other RepetitionRuleBase is
            // treated as occurring zero or one times.
            RepetitionRule repetitionRule = bodyRule as RepetitionRule;
            bool isOptional = bodyRule.IsOptional;
            int count = bodyRule.Rules.Count;
            string quantifier = string.Empty;
            int min = 0;
            int max = -1;

            if (repetitionRule != null)
            {
                min = repetitionRule.MinimumOccurrences;
                // A missing maximum becomes -1, which the branches below read as unbounded.
                max = repetitionRule.MaximumOccurrences.HasValue ? repetitionRule.MaximumOccurrences.Value : -1;
            }
            else
            {
                min = 0;
                max = 1;
            }

            // A rule allowing at most zero occurrences is reported as not written, so the caller's
            // chain continues with the remaining writers.
            if (max == 0)
                return false;

            string blockOpen = null;
            string blockClose = null;

            // Exact count: min 3 and max 3 write "3", a space, the repetition operator and a
            // space; min 1 and max 1 write only the operator, and no brackets are chosen.
            if (min > 0 && min == max)
            {
                if (min > 1)
                {
                    sb.Append(min.ToString());
                    sb.Append(SPACE);
                }

                sb.Append(notation.RepetitionOperatorSymbol);
                sb.Append(SPACE);
            }

            else if (min > 0 && max < 0)
            {
                // At least min, unbounded: min 2 with no maximum writes "2" and the operator, with
                // no brackets chosen here.
                if (min > 1)
                {
                    sb.Append(min.ToString());
                    sb.Append(SPACE);
                }

                if (min > 0)
                {
                    sb.Append(notation.RepetitionOperatorSymbol);
                    sb.Append(SPACE);
                }
                else
                {
                    blockOpen = notation.RepetitionBlockOpeningSymbol;
                    blockClose = notation.RepetitionBlockClosingSymbol;
                }
            }

            else if (min == 0 && max > 0)
            {
                // Up to max: min 0 and max 4 write "4" and the operator before optional brackets,
                // while min 0 and max 1 write only the optional brackets.
                if (max > 1)
                {
                    sb.Append(max.ToString());
                    sb.Append(SPACE);

                    sb.Append(notation.RepetitionOperatorSymbol);
                    sb.Append(SPACE);
                }

                blockOpen = notation.OptionalBlockOpeningSymbol;
                blockClose = notation.OptionalBlockClosingSymbol;
            }

            else if (min == 1 && max < 0)
            {
                sb.Append(notation.RepetitionOperatorSymbol);
                sb.Append(SPACE);
            }

            else if (min == 0 && max < 0)
            {
                // Zero or more with no upper bound is written with the repetition brackets alone.
                blockOpen = notation.RepetitionBlockOpeningSymbol;
                blockClose = notation.RepetitionBlockClosingSymbol;
            }

            // When no brackets were chosen and there is more than one child, grouping brackets
            // keep the count and operator applying to all children.
            if (blockOpen == null && blockClose == null && count > 1)
            {
                blockOpen = notation.GroupingBlockOpeningSymbol;
                blockClose = notation.GroupingBlockClosingSymbol;
            }

            if (blockOpen != null)
                sb.Append(blockOpen);

            // Children are appended with no separator between them, and this rule is passed as
            // their parent, so precedence 0 makes a nested concatenation or alternation gain its
            // own parentheses.
            for (int i = 0; i < count; i++)
            {
                SyntaxRuleBase childRule = bodyRule.Rules[i];

                if (this.WriteTerminalRule(grammar, notation, childRule, sb))
                    continue;

                if (this.WriteNonTerminalRule(grammar, notation, childRule, sb))
                    continue;

                if (this.WriteConcatenationRule(grammar, notation, childRule, bodyRule, sb))
                    continue;

                if (this.WriteAlternationRule(grammar, notation, childRule, bodyRule, sb))
                    continue;

                if (this.WriteRepetitionRule(grammar, notation, childRule, bodyRule, sb))
                    continue;

                this.WriteConjunctionRule(grammar, notation, childRule, bodyRule, sb);
            }

            if (blockClose != null)
                sb.Append(blockClose);

            return true;
        }

        /// <summary>
        /// Writes a conjunction with its operator between the children, or a negation as the
        /// negation operator followed by its children; both may be parenthesized by precedence.
        /// </summary>
        private bool WriteConjunctionRule(Grammar grammar, EbnfParserNotation notation, SyntaxRuleBase rule, SyntaxRule parent, StringBuilder sb)
        {
            ConjunctionRule conjunctionRule = rule as ConjunctionRule;

            if (conjunctionRule == null)
                return false;

            // A NegationRule is a ConjunctionRule subtype and is written in prefix form instead of
            // as an infix join.
            NegationRule negationRule = conjunctionRule as NegationRule;
            bool requiresBlock = EbnfExporter.GetPrecedence(parent) < EbnfExporter.GetPrecedence(conjunctionRule);

            if (requiresBlock)
                sb.Append(notation.GroupingBlockOpeningSymbol);

            int count = conjunctionRule.Rules.Count;

            if (negationRule != null)
            {
                sb.Append(notation.NegationOperatorSymbol);

                // With several children, the negation applies to a grouped block, so the result
                // reads as the negation operator followed by parentheses.
                if (count > 1)
                    sb.Append(notation.GroupingBlockOpeningSymbol);
            }

            for (int i = 0; i < count; i++)
            {
                SyntaxRuleBase childRule = conjunctionRule.Rules[i];

                // The conjunction operator with surrounding spaces is written only between the
                // children of a plain conjunction; children of a negation are appended without
                // separators.
                if (negationRule == null)
                {
                    bool isFirst = (i == 0);

                    if (!isFirst)
                        sb.Append(string.Format("{1}{0}{1}", notation.ConjunctionOperatorSymbol, SPACE));
                }

                if (this.WriteTerminalRule(grammar, notation, childRule, sb))
                    continue;

                if (this.WriteNonTerminalRule(grammar, notation, childRule, sb))
                    continue;

                if (this.WriteConcatenationRule(grammar, notation, childRule, conjunctionRule, sb))
                    continue;

                if (this.WriteAlternationRule(grammar, notation, childRule, conjunctionRule, sb))
                    continue;

                if (this.WriteRepetitionRule(grammar, notation, childRule, conjunctionRule, sb))
                    continue;

                this.WriteConjunctionRule(grammar, notation, childRule, conjunctionRule, sb);
            }

            // Closes the inner negation group before the outer precedence group, mirroring the
            // order in which they were opened.
            if (negationRule != null && count > 1)
                sb.Append(notation.GroupingBlockClosingSymbol);

            if (requiresBlock)
                sb.Append(notation.GroupingBlockClosingSymbol);

            return true;
        }

        #endregion // ExportHelper

        #endregion // Public Methods

        #region Private/Internal Methods

        #region Escape

        /// <summary>
        /// All value escaping goes through XmlValueToken.EscapeXml, which receives the notation so
        /// that the escaping can depend on its symbols.
        /// </summary>
        private static string Escape(EbnfParserNotation notation, string value)
        {
            return XmlValueToken.EscapeXml(notation, value);
        }

        #endregion // Escape

        #region GetPrecedence

        /// <summary>
        /// A null rule, meaning no parent, maps to the Undefined type and so to 100, the value that
        /// never triggers parentheses for a child.
        /// </summary>
        private static int GetPrecedence(SyntaxRuleBase rule)
        {
            SyntaxRuleType ruleType = rule != null ? rule.RuleType : SyntaxRuleType.Undefined;
            return EbnfExporter.GetPrecedence(ruleType);
        }

        /// <summary>
        /// Maps a rule type to a number for parenthesizing; a child is parenthesized when its
        /// parent's value is lower, and equal values, such as an alternation inside an alternation,
        /// are never bracketed.
        /// </summary>
        private static int GetPrecedence(SyntaxRuleType ruleType)
        {
            switch (ruleType)
            {
                // Optional and repetition rules share the lowest value, so every child with a
                // precedence of 1 to 4 is bracketed inside them.
                case SyntaxRuleType.Optional:
                case SyntaxRuleType.Repetition:
                    return 0;

                case SyntaxRuleType.Negation:
                    return 1;

                case SyntaxRuleType.Conjunction:
                    return 2;

                case SyntaxRuleType.Concatenation:
                    return 3;

                case SyntaxRuleType.Alternation:
                    return 4;

                default:
                    // Undefined and any other unlisted type get 100, so as a parent they never
                    // cause parentheses, and as a child they are bracketed under any known parent
                    // type.
                    return 100;
            }
        }

        #endregion // GetPrecedence

        #endregion // Private/Internal Methods
    }
}
