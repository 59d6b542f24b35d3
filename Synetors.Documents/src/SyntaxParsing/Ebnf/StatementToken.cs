/*
 * Defines the token classes an EBNF statement is made of and the walk that turns a reduced token
 * tree into grammar rules. A StatementToken holds its text, a position relative to its parent (or
 * to the whole text when it has no parent) and an optional child list, so nested tokens such as
 * XML inside a special sequence get their absolute position by adding up the chain of parents.
 * Symbol tokens reach the grammar through their statement's importer and look their symbols up by
 * name. Group tokens hold their operands as children, and ToSyntaxRulesCollection recurses through
 * them, nesting one rule per group. EbnfParseResult and EbnfParseError carry the errors logged for
 * a text, sorted by position.
 */
namespace Synetors.SyntaxParsing.Ebnf
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Text;
    using System.Text.RegularExpressions;

    #region StatementToken

    /// <summary>
    /// A piece of an EBNF statement: an identifier, literal, operator, bracket, comment, special
    /// sequence... GrammarStatement.ParseLine reads the statement into a flat list of tokens;
    /// GrammarStatement.Reduce then folds the tokens after the assignment into a tree of
    /// operation groups, which ToSyntaxRulesCollection turns into the non-terminal's rules.
    /// </summary>
    /// <remarks>
    /// A token inside another one (inside a special sequence or a declaration) keeps its position
    /// relative to its parent; CharacterPosition always gives the position in the whole text.
    /// </remarks>
    public class StatementToken
    {
        #region Member Variables

        /// <summary>
        /// The owning statement; symbol tokens reach the importer's grammar through it, so their
        /// symbol lookups need it to be set.
        /// </summary>
        private GrammarStatement statement;
        /// <summary>
        /// Null for a top-level token; when set, relativeCharPos is an offset from the parent's
        /// CharacterPosition rather than from the text's start.
        /// </summary>
        private StatementToken parent;
        private string text;
        private int relativeCharPos;
        /// <summary>
        /// Created on first use by TokenList; null and empty both mean the token has no children.
        /// </summary>
        private List<StatementToken> tokens;

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// charPos is taken as relative: it is absolute only while the token has no parent.
        /// </summary>
        internal StatementToken(GrammarStatement statement, string text, int charPos)
        {
            this.statement = statement;
            // Null becomes empty so Length and ToString never see null; groups pass null and take
            // their length from their children instead.
            this.text = text ?? string.Empty;
            this.relativeCharPos = charPos;
        }

        #endregion // Constructor

        #region Properties

        public GrammarStatement Statement
        {
            get { return this.statement; }
            internal set { this.statement = value; }
        }

        /// <summary>
        /// The base answers None; identifiers and tokens made directly from this class keep that
        /// value.
        /// </summary>
        public virtual StatementTokenType TokenType
        {
            get { return StatementTokenType.None; }
        }

        public string Text
        {
            get { return this.text; }
            internal set { this.text = value ?? string.Empty; }
        }

        /// <summary>
        /// The position in the whole EBNF text.
        /// </summary>
        public int CharacterPosition
        {
            // Walks up the parents, adding each offset: a special sequence at 40 holding a tag at
            // relative 2 gives the tag 42, and a value inside that tag's declaration adds its own
            // offset on top.
            get { return this.parent != null ? this.parent.CharacterPosition + this.relativeCharPos : this.relativeCharPos; }
        }

        /// <summary>
        /// The position relative to the token this one sits in (the text's start for top-level tokens).
        /// </summary>
        internal int RelativeCharacterPosition
        {
            get { return this.relativeCharPos; }
        }

        /// <summary>
        /// The length of the text, or of the span the child tokens cover when there are any.
        /// </summary>
        public virtual int Length
        {
            get
            {
                // Tokens without children measure by their text, so an empty group measures 0.
                if (!this.HasTokens)
                    return this.text.Length;

                // The span runs from the token's own start to the furthest child end: a token at
                // 10 with children at 10 (length 3) and 15 (length 4) ends at 19 and measures 9;
                // children ending before the start give 0.
                int start = this.CharacterPosition;
                int end = start;
                foreach (StatementToken token in this.tokens)
                    end = Math.Max(end, token.CharacterPosition + token.Length);

                return end - start;
            }
        }

        /// <summary>
        /// The token's slot in its statement's flat list.
        /// </summary>
        internal int FlatListIndex { get; set; }

        /// <summary>
        /// Whether the token takes part in the statement's meaning (whitespace and comments do not).
        /// </summary>
        internal virtual bool IsSignificant
        {
            // Whitespace, comments and special sequences override this with false.
            get { return true; }
        }

        /// <summary>
        /// The object the token stands for, such as the symbol a symbol token refers to.
        /// </summary>
        public virtual object Context
        {
            // Symbol tokens override this to return their symbol.
            get { return null; }
        }

        internal List<StatementToken> TokenList
        {
            get
            {
                // Reading this property allocates the list, so checks for children go through
                // HasTokens to leave childless tokens without one.
                if (this.tokens == null)
                    this.tokens = new List<StatementToken>();

                return this.tokens;
            }
        }

        public ReadOnlyCollection<StatementToken> Tokens
        {
            // The wrapper is live: tokens added to the list later show through it.
            get { return this.TokenList.AsReadOnly(); }
        }

        internal bool HasTokens
        {
            get { return this.tokens != null && this.tokens.Count > 0; }
        }

        internal StatementToken Parent
        {
            get { return this.parent; }
            // Changing the parent moves CharacterPosition without touching the relative offset.
            set { this.parent = value; }
        }

        #endregion // Properties

        #region Methods

        public override string ToString()
        {
            return this.text;
        }

        internal void OffsetCharacterPosition(int offset)
        {
            // Moves the token relative to its parent (or to the text's start when it has none);
            // its children move with it since their positions build on this one.
            this.relativeCharPos += offset;
        }

        /// <summary>
        /// Removes the first length characters of input and returns how many were removed.
        /// </summary>
        internal static int Consume(ref string input, int length)
        {
            // The count is clamped to what is left: for "abc" and 5, all three characters are
            // removed, input becomes empty and 3 is returned.
            length = Math.Min(length, input.Length);
            input = input.Substring(length);
            return length;
        }

        internal static StatementToken Create(GrammarStatement statement, EbnfParser importer, StatementTokenType tokenType, string text, int charPos)
        {
            // Only operators, assignment, end of statement and whitespace have a case here; any
            // other type, including None, yields an UnrecognizedContentToken, whose TokenType is
            // Error.
            switch (tokenType)
            {
                case StatementTokenType.SyntacticFactor: return new SyntacticFactor(statement, text, charPos);
                case StatementTokenType.AlternationOperator: return new AlternationOperator(statement, text, charPos);
                case StatementTokenType.ConcatenationOperator: return new ConcatenationOperator(statement, text, charPos);
                case StatementTokenType.ConjunctionOperator: return new ConjunctionOperator(statement, text, charPos);
                case StatementTokenType.NegationOperator: return new NegationOperator(statement, text, charPos);
                case StatementTokenType.Assignment: return new AssignmentToken(statement, text, charPos);
                case StatementTokenType.EndOfStatement: return new EndOfStatementToken(statement, text, charPos);
                case StatementTokenType.Whitespace: return new WhitespaceToken(statement, text, charPos);
                default: return new UnrecognizedContentToken(statement, text, charPos);
            }
        }

        /// <summary>
        /// 1 for the prefix operators (repetition factor, negation), 2 for the binary ones, 0 else.
        /// </summary>
        internal static int GetArity(StatementToken token)
        {
            // A null token has arity 0.
            return token == null ? 0 : GetArity(token.TokenType);
        }

        internal static int GetArity(StatementTokenType tokenType)
        {
            switch (tokenType)
            {
                // The repetition factor and negation take one operand that follows them; the three
                // binary operators take two; groups, operands and everything else give 0.
                case StatementTokenType.SyntacticFactor:
                case StatementTokenType.NegationOperator:
                    return 1;

                case StatementTokenType.AlternationOperator:
                case StatementTokenType.ConcatenationOperator:
                case StatementTokenType.ConjunctionOperator:
                    return 2;
            }

            return 0;
        }

        internal static bool IsOperator(StatementToken token)
        {
            // Only binary operators count, so the repetition factor and negation are not operators
            // here.
            return GetArity(token) == 2;
        }

        internal static bool IsOperand(StatementToken token)
        {
            // The tests are by type, so every subclass counts too: terminal and non-terminal
            // tokens, declarations and every group kind, while whitespace, comments, brackets,
            // operators and special sequences do not.
            return token is SymbolToken || token is IdentifierToken || token is LiteralStringToken || token is OperationGroup;
        }

        /// <summary>
        /// Builds the non-terminal's rules from the reduced tokens of its statement; several
        /// tokens left side by side follow one another.
        /// </summary>
        internal static SyntaxRulesCollection ToSyntaxRulesCollection(EbnfParser importer, NonTerminalSymbol nts, List<StatementToken> tokens)
        {
            // Rules are added straight into the non-terminal's own collection, and the same
            // collection is returned; a second call for the same non-terminal appends its rules
            // again.
            SyntaxRulesCollection rules = nts.Rules;

            // Each top-level token becomes its own rule in that collection, side by side.
            foreach (StatementToken token in tokens)
                AddRule(importer, rules, token);

            return rules;
        }

        private static void AddRule(EbnfParser importer, SyntaxRulesCollection rules, StatementToken token)
        {
            // A terminal whose symbol cannot be found (TerminalSymbol stays null) adds no rule,
            // and neither do its children, since it returns here.
            TerminalSymbolToken terminal = token as TerminalSymbolToken;
            if (terminal != null)
            {
                if (terminal.TerminalSymbol != null)
                    rules.AddTerminalRule(terminal.TerminalSymbol);
                return;
            }

            // The same holds for a non-terminal token whose symbol was not found when the token
            // was built.
            NonTerminalSymbolToken nonTerminal = token as NonTerminalSymbolToken;
            if (nonTerminal != null)
            {
                if (nonTerminal.NonTerminalSymbol != null)
                    rules.AddNonTerminalRule(nonTerminal.NonTerminalSymbol);
                return;
            }

            // Anything else that is not a group, such as a literal not yet turned into a terminal
            // token, an identifier or a leftover operator, adds nothing.
            OperationGroup group = token as OperationGroup;
            if (group == null)
                return;

            SyntaxRulesCollection children;
            // Each group kind adds one nested rule; the group's children are then added inside
            // that rule's own collection.
            switch (group.TokenType)
            {
                case StatementTokenType.AlternationGroup:
                    children = rules.AddAlternationRule().Rules;
                    break;
                case StatementTokenType.ConcatenationGroup:
                    children = rules.AddConcatenationRule().Rules;
                    break;
                case StatementTokenType.OptionalGroup:
                    children = rules.AddOptionalRule().Rules;
                    break;
                case StatementTokenType.RepetitionGroup:
                    // Braces give minimum 0 and maximum null; "3 *" gives 3 and 3, as CreateGroup
                    // sets them.
                    RepetitionGroup repetition = (RepetitionGroup)group;
                    children = rules.AddRepetitionRule(repetition.MinimumOccurrences, repetition.MaximumOccurrences).Rules;
                    break;
                case StatementTokenType.ConjunctionGroup:
                    children = rules.AddConjunctionRule().Rules;
                    break;
                case StatementTokenType.NegationGroup:
                    children = rules.AddNegationRule().Rules;
                    break;
                default:
                    // A plain bracket adds nothing of its own.
                    children = rules;
                    // The bracket's children go straight into the enclosing collection, so its
                    // contents appear at the level of the bracket itself.
                    break;
            }

            // The recursion goes as deep as the groups are nested.
            foreach (StatementToken child in group.TokenList)
                AddRule(importer, children, child);
        }

        #endregion // Methods
    }

    #endregion // StatementToken

    #region Plain tokens

    public class WhitespaceToken : StatementToken
    {
        internal WhitespaceToken(GrammarStatement statement, string text, int charPos) : base(statement, text, charPos) { }

        public override StatementTokenType TokenType { get { return StatementTokenType.Whitespace; } }

        /// <summary>
        /// Whitespace does not take part in the statement's meaning.
        /// </summary>
        internal override bool IsSignificant { get { return false; } }
    }

    public class IdentifierToken : StatementToken
    {
        /// <summary>
        /// Its TokenType stays None; the FromIdentifierToken methods turn it into a terminal or
        /// non-terminal token at the same slot with the same text and position.
        /// </summary>
        internal IdentifierToken(GrammarStatement statement, string text, int charPos) : base(statement, text, charPos) { }
    }

    public class UnrecognizedContentToken : StatementToken
    {
        internal UnrecognizedContentToken(GrammarStatement statement, string text, int charPos) : base(statement, text, charPos) { }

        /// <summary>
        /// Reports Error, which is also what Create falls back to for types it has no case for.
        /// </summary>
        public override StatementTokenType TokenType { get { return StatementTokenType.Error; } }
    }

    public class AssignmentToken : StatementToken
    {
        internal AssignmentToken(GrammarStatement statement, string text, int charPos) : base(statement, text, charPos) { }

        public override StatementTokenType TokenType { get { return StatementTokenType.Assignment; } }
    }

    public class EndOfStatementToken : StatementToken
    {
        internal EndOfStatementToken(GrammarStatement statement, string text, int charPos) : base(statement, text, charPos) { }

        public override StatementTokenType TokenType { get { return StatementTokenType.EndOfStatement; } }
    }

    public class AlternationOperator : StatementToken
    {
        internal AlternationOperator(GrammarStatement statement, string text, int charPos) : base(statement, text, charPos) { }

        public override StatementTokenType TokenType { get { return StatementTokenType.AlternationOperator; } }
    }

    public class ConcatenationOperator : StatementToken
    {
        internal ConcatenationOperator(GrammarStatement statement, string text, int charPos) : base(statement, text, charPos) { }

        public override StatementTokenType TokenType { get { return StatementTokenType.ConcatenationOperator; } }
    }

    public class ConjunctionOperator : StatementToken
    {
        internal ConjunctionOperator(GrammarStatement statement, string text, int charPos) : base(statement, text, charPos) { }

        public override StatementTokenType TokenType { get { return StatementTokenType.ConjunctionOperator; } }
    }

    public class NegationOperator : StatementToken
    {
        internal NegationOperator(GrammarStatement statement, string text, int charPos) : base(statement, text, charPos) { }

        public override StatementTokenType TokenType { get { return StatementTokenType.NegationOperator; } }
    }

    /// <summary>
    /// The repetition operator, with the count written before it ("3 *"), if any.
    /// </summary>
    public class SyntacticFactor : StatementToken
    {
        internal SyntacticFactor(GrammarStatement statement, string text, int charPos) : base(statement, text, charPos) { }

        public override StatementTokenType TokenType { get { return StatementTokenType.SyntacticFactor; } }

        /// <summary>
        /// CreateGroup reads this count as its argument: a count gives a repetition of exactly that
        /// many, no count gives minimum 0 with no maximum.
        /// </summary>
        public int? Factor { get; internal set; }
    }

    #endregion // Plain tokens

    #region Comments

    public class Comment : StatementToken
    {
        internal Comment(GrammarStatement statement, string text, int charPos) : base(statement, text, charPos) { }

        /// <summary>
        /// Comments do not take part in the statement's meaning, whether block or line.
        /// </summary>
        internal override bool IsSignificant { get { return false; } }

        /// <summary>
        /// Comments are found before the statements are split, so the statement is set when the
        /// statement that holds the comment reads it.
        /// </summary>
        internal void InitializeStatement(GrammarStatement statement)
        {
            // Uses the internal setter of Statement, since comments are built with whatever
            // statement exists when they are found.
            this.Statement = statement;
        }
    }

    public class CommentBlock : Comment
    {
        internal CommentBlock(GrammarStatement statement, string text, int charPos) : base(statement, text, charPos) { }

        public override StatementTokenType TokenType { get { return StatementTokenType.CommentBlock; } }
    }

    public class CommentLine : Comment
    {
        internal CommentLine(GrammarStatement statement, string text, int charPos) : base(statement, text, charPos) { }

        public override StatementTokenType TokenType { get { return StatementTokenType.CommentLine; } }
    }

    #endregion // Comments

    #region LiteralStringToken

    /// <summary>
    /// A quoted literal; Value is the text between the quotes with \" and \\ unescaped.
    /// </summary>
    public class LiteralStringToken : StatementToken
    {
        /// <summary>
        /// The unescaped content; the token's Text keeps the quotes and escapes as written.
        /// </summary>
        private readonly string value;

        internal LiteralStringToken(GrammarStatement statement, string text, string value, int charPos)
            : base(statement, text, charPos)
        {
            this.value = value;
        }

        public override StatementTokenType TokenType { get { return StatementTokenType.LiteralString; } }

        public string Value { get { return this.value; } }

        /// <summary>
        /// Strips one quote from each end when present, then unescapes: for text "a\"b" with quote
        /// ", the quotes go and \" becomes ", giving a"b. A text holding a single quote loses it at
        /// the start and then has nothing to strip at the end.
        /// </summary>
        internal static string RemoveQuotes(string text, string quote)
        {
            string value = text;

            if (value.StartsWith(quote))
                value = value.Substring(quote.Length);

            if (value.EndsWith(quote))
                value = value.Substring(0, value.Length - quote.Length);

            // The pattern matches a backslash followed by a backslash or the quote and keeps only
            // the second character; other backslash pairs such as \n stay as written. The quote is
            // escaped because it is placed inside the regular expression.
            return Regex.Replace(value, @"\\(\\|" + Regex.Escape(quote) + ")", "$1");
        }

        internal static LiteralStringToken FromTerminalSymbolToken(TerminalSymbolToken token)
        {
            // The text is rebuilt by wrapping the terminal's name in the notation's quote; the
            // value is the name itself, and the position and slot are carried over.
            string quote = token.Statement.Importer.Notation.QuoteSymbol;
            string value = token.SymbolName;
            LiteralStringToken literal = new LiteralStringToken(token.Statement, quote + value + quote, value, token.CharacterPosition);
            literal.FlatListIndex = token.FlatListIndex;
            return literal;
        }
    }

    #endregion // LiteralStringToken

    #region BlockSymbol

    /// <summary>
    /// An opening or closing bracket of a group, an optional part or a repetition.
    /// </summary>
    public class BlockSymbol : StatementToken
    {
        private readonly BlockSymbolType blockSymbolType;

        internal BlockSymbol(GrammarStatement statement, string text, int charPos, BlockSymbolType blockSymbolType)
            : base(statement, text, charPos)
        {
            this.blockSymbolType = blockSymbolType;
        }

        public override StatementTokenType TokenType { get { return StatementTokenType.BlockSymbol; } }

        internal BlockSymbolType BlockSymbolType { get { return this.blockSymbolType; } }

        internal bool IsOpeningSymbol
        {
            get
            {
                // Only the three opening kinds count as opening; any other kind, None included,
                // counts as closing for _IsClosingSymbol.
                return this.blockSymbolType == BlockSymbolType.GroupOpening
                    || this.blockSymbolType == BlockSymbolType.OptionalOpening
                    || this.blockSymbolType == BlockSymbolType.RepetitionOpening;
            }
        }

        internal static bool _IsOpeningSymbol(StatementToken token)
        {
            BlockSymbol block = token as BlockSymbol;
            return block != null && block.IsOpeningSymbol;
        }

        internal static bool _IsClosingSymbol(StatementToken token)
        {
            BlockSymbol block = token as BlockSymbol;
            return block != null && !block.IsOpeningSymbol;
        }

        internal static BlockSymbolType GetClosingType(BlockSymbolType openingType)
        {
            switch (openingType)
            {
                case BlockSymbolType.GroupOpening: return BlockSymbolType.GroupClosing;
                case BlockSymbolType.OptionalOpening: return BlockSymbolType.OptionalClosing;
                case BlockSymbolType.RepetitionOpening: return BlockSymbolType.RepetitionClosing;
            }

            // None comes back for any type that is not an opening kind.
            return BlockSymbolType.None;
        }

        /// <summary>
        /// The empty group a pair of brackets of this kind encloses.
        /// </summary>
        internal static StatementToken FromBlockSymbolType(BlockSymbolType openingType, GrammarStatement statement, int charPos)
        {
            switch (openingType)
            {
                // A group opening, and any other type, falls through to a plain Group.
                case BlockSymbolType.OptionalOpening: return new OperationGroup(statement, charPos, StatementTokenType.OptionalGroup);
                // Braces repeat from zero times with no maximum.
                case BlockSymbolType.RepetitionOpening: return new RepetitionGroup(statement, charPos, 0, null);
                default: return new OperationGroup(statement, charPos, StatementTokenType.Group);
            }
        }
    }

    #endregion // BlockSymbol

    #region OperationGroup

    /// <summary>
    /// Tokens folded together: a bracketed part, or the operands of one operator.
    /// </summary>
    public class OperationGroup : StatementToken
    {
        /// <summary>
        /// Kept per instance so one class serves plain, optional, concatenation and alternation
        /// groups.
        /// </summary>
        private readonly StatementTokenType tokenType;

        /// <summary>
        /// The text is null (so empty); the group's Length therefore comes from its children.
        /// </summary>
        internal OperationGroup(GrammarStatement statement, int charPos, StatementTokenType tokenType)
            : base(statement, null, charPos)
        {
            this.tokenType = tokenType;
        }

        public override StatementTokenType TokenType { get { return this.tokenType; } }

        /// <summary>
        /// The group for a run of one operator: its type follows the operator, a repetition
        /// factor gives a repetition of that many. Null when there is nothing to group.
        /// </summary>
        internal static StatementToken CreateGroup(List<StatementToken> groupList, GrammarStatement statement, StatementTokenType operatorType, object arg)
        {
            // Null or empty input yields no group.
            if (groupList == null || groupList.Count == 0)
                return null;

            // The group starts where its first token starts, taking the list to be in text order.
            int charPos = groupList[0].CharacterPosition;

            switch (operatorType)
            {
                case StatementTokenType.SyntacticFactor:
                    // A non-integer or missing argument gives null, so the group repeats from 0
                    // with no maximum, as braces do; an argument of 3 gives exactly 3.
                    int? factor = arg as int?;
                    return new RepetitionGroup(statement, charPos, factor ?? 0, factor);
                case StatementTokenType.NegationOperator:
                    // Negation and conjunction have their own classes; their text is null and so
                    // empty.
                    return new NegationGroup(statement, null, charPos);
                case StatementTokenType.ConjunctionOperator:
                    return new ConjunctionGroup(statement, null, charPos);
                case StatementTokenType.ConcatenationOperator:
                    return new OperationGroup(statement, charPos, StatementTokenType.ConcatenationGroup);
                case StatementTokenType.AlternationOperator:
                    return new OperationGroup(statement, charPos, StatementTokenType.AlternationGroup);
            }

            // Operator types without a case also yield null, like an empty list.
            return null;
        }

        /// <summary>
        /// A plain bracket holding a single group is replaced by that group; any other group
        /// stays as it is. False for an empty group.
        /// </summary>
        internal static bool Transform(OperationGroup group, out OperationGroup newGroup)
        {
            // newGroup starts as the input so callers always receive a group, even when false
            // comes back.
            newGroup = group;

            if (!group.HasTokens)
                return false;

            // Only a plain bracket around exactly one group is unwrapped: "( a | b )" holds one
            // alternation group and becomes it, while an optional or repetition bracket around one
            // group keeps its own kind.
            OperationGroup inner = group.TokenList.Count == 1 ? group.TokenList[0] as OperationGroup : null;
            if (group.TokenType == StatementTokenType.Group && inner != null)
                newGroup = inner;

            return true;
        }
    }

    /// <summary>
    /// A repetition ("{ }", or "n *" for exactly n times).
    /// </summary>
    public class RepetitionGroup : OperationGroup
    {
        internal RepetitionGroup(GrammarStatement statement, int charPos, int minimumOccurrences, int? maximumOccurrences)
            : base(statement, charPos, StatementTokenType.RepetitionGroup)
        {
            this.MinimumOccurrences = minimumOccurrences;
            this.MaximumOccurrences = maximumOccurrences;
        }

        internal int MinimumOccurrences { get; private set; }

        /// <summary>
        /// Null means no upper limit.
        /// </summary>
        internal int? MaximumOccurrences { get; private set; }
    }

    public class ConjunctionGroup : OperationGroup
    {
        internal ConjunctionGroup(GrammarStatement statement, string text, int charPos)
            : base(statement, charPos, StatementTokenType.ConjunctionGroup)
        {
        }
    }

    public class NegationGroup : OperationGroup
    {
        internal NegationGroup(GrammarStatement statement, string text, int charPos)
            : base(statement, charPos, StatementTokenType.NegationGroup)
        {
        }
    }

    #endregion // OperationGroup

    #region Symbol tokens

    /// <summary>
    /// A token that refers to, or declares, a grammar symbol.
    /// </summary>
    public class SymbolToken : StatementToken
    {
        internal SymbolToken(GrammarStatement statement, string text, int charPos) : base(statement, text, charPos) { }

        public virtual Symbol Symbol
        {
            // The base has no symbol; Context returns this, so each override also sets the token's
            // Context.
            get { return null; }
        }

        public override object Context
        {
            get { return this.Symbol; }
        }

        internal static List<SymbolToken> GetSymbolTokens(GrammarStatement statement)
        {
            List<SymbolToken> list = new List<SymbolToken>();
            // Walks the statement's flat list in order, so the symbol tokens come back in text
            // order.
            foreach (StatementToken token in statement.FlatList)
            {
                SymbolToken symbolToken = token as SymbolToken;
                if (symbolToken != null)
                    list.Add(symbolToken);
            }

            return list;
        }

        internal static IdentifierToken ToIdentifierToken(SymbolToken token)
        {
            // The new token has no parent, so the old token's absolute position becomes its own
            // position; any resolved symbol is dropped and only the name text is kept.
            IdentifierToken identifier = new IdentifierToken(token.Statement, token.Text, token.CharacterPosition);
            identifier.FlatListIndex = token.FlatListIndex;
            return identifier;
        }
    }

    /// <summary>
    /// A terminal on the right of an assignment: a named terminal, a literal, or "$" (end of stream).
    /// </summary>
    public class TerminalSymbolToken : SymbolToken
    {
        /// <summary>
        /// Not readonly because the TerminalSymbol getter stores the symbol once it finds it.
        /// </summary>
        private TerminalSymbol terminalSymbol;
        private readonly bool fromReference;
        private readonly string symbolName;

        internal TerminalSymbolToken(GrammarStatement statement, TerminalSymbol terminalSymbol, string text, int charPos, bool fromReference)
            : this(statement, terminalSymbol, text, charPos, fromReference, text)
        {
        }

        private TerminalSymbolToken(GrammarStatement statement, TerminalSymbol terminalSymbol, string text, int charPos, bool fromReference, string symbolName)
            : base(statement, text, charPos)
        {
            this.terminalSymbol = terminalSymbol;
            this.fromReference = fromReference;
            this.symbolName = symbolName;
        }

        public override StatementTokenType TokenType { get { return StatementTokenType.TerminalSymbol; } }

        /// <summary>
        /// True when the token names a terminal (or is "$"), false for a literal.
        /// </summary>
        internal bool FromReference { get { return this.fromReference; } }

        /// <summary>
        /// The name the terminal has (a literal's terminal is named after its value).
        /// </summary>
        internal string SymbolName { get { return this.symbolName; } }

        public TerminalSymbol TerminalSymbol
        {
            get
            {
                // Looks the symbol up only while none is known and a statement is set; when the
                // lookup fails the field stays null and the next read tries again.
                if (this.terminalSymbol == null && this.Statement != null)
                {
                    Grammar grammar = this.Statement.Importer.Grammar;
                    // The end-of-stream name means the end-of-stream symbol only for a named
                    // reference; a literal with that value is looked up like any other terminal.
                    if (this.fromReference && this.symbolName == Grammar.EndOfStreamSymbolName)
                        this.terminalSymbol = grammar.EndOfStreamSymbol;
                    else
                        grammar.TerminalSymbols.Exists(this.symbolName, true, out this.terminalSymbol);
                }

                return this.terminalSymbol;
            }
        }

        public override Symbol Symbol { get { return this.TerminalSymbol; } }

        /// <summary>
        /// A literal's value; false for a token that names a terminal.
        /// </summary>
        internal bool GetValue(out string name, out TerminalSymbolComparison comparison)
        {
            // Both outputs are always set and the comparison is always Literal, even when false is
            // returned for a named terminal.
            name = this.symbolName;
            comparison = TerminalSymbolComparison.Literal;
            return !this.fromReference;
        }

        /// <summary>
        /// The token for a literal, with the literal's terminal (named after its value) created
        /// when the grammar does not hold it yet.
        /// </summary>
        internal static TerminalSymbolToken FromLiteralStringToken(Grammar grammar, EbnfParser importer, LiteralStringToken token)
        {
            TerminalSymbol terminalSymbol;
            string value = token.Value;

            // A non-empty value that the grammar lacks gets a new literal terminal. The second
            // Exists call fills terminalSymbol when the first one was skipped by the empty-value
            // short circuit, so an empty value only finds a terminal the grammar already holds, or
            // gets none.
            if (!string.IsNullOrEmpty(value) && !grammar.TerminalSymbols.Exists(value, out terminalSymbol))
                terminalSymbol = TerminalSymbol.Create(grammar, null, value, TerminalSymbolComparison.Literal);
            else
                grammar.TerminalSymbols.Exists(value, out terminalSymbol);

            // The quoted text is kept for display while the unquoted value becomes the name, and
            // the token is marked as a literal (not a reference).
            TerminalSymbolToken result = new TerminalSymbolToken(token.Statement, terminalSymbol, token.Text, token.CharacterPosition, false, value);
            result.FlatListIndex = token.FlatListIndex;
            return result;
        }

        internal static TerminalSymbolToken FromIdentifierToken(GrammarStatement statement, TerminalSymbol terminalSymbol, IdentifierToken token)
        {
            // Marked as a reference, so the text is the terminal's name and the end-of-stream name
            // resolves to the end-of-stream symbol.
            TerminalSymbolToken result = new TerminalSymbolToken(statement, terminalSymbol, token.Text, token.CharacterPosition, true);
            result.FlatListIndex = token.FlatListIndex;
            return result;
        }
    }

    /// <summary>
    /// A non-terminal named on the right of an assignment.
    /// </summary>
    public class NonTerminalSymbolToken : SymbolToken
    {
        /// <summary>
        /// Fixed when the token is built; unlike terminal tokens it is not looked up again later.
        /// </summary>
        private readonly NonTerminalSymbol nonTerminalSymbol;

        internal NonTerminalSymbolToken(GrammarStatement statement, NonTerminalSymbol nonTerminalSymbol, string text, int charPos)
            : base(statement, text, charPos)
        {
            this.nonTerminalSymbol = nonTerminalSymbol;
        }

        public override StatementTokenType TokenType { get { return StatementTokenType.NonTerminalSymbol; } }

        public NonTerminalSymbol NonTerminalSymbol { get { return this.nonTerminalSymbol; } }

        public override Symbol Symbol { get { return this.nonTerminalSymbol; } }

        internal static NonTerminalSymbolToken FromIdentifierToken(Grammar grammar, IdentifierToken token)
        {
            NonTerminalSymbol nts;
            // When the grammar has no non-terminal of that name the token holds null, and AddRule
            // then adds no rule for it.
            grammar.NonTerminalSymbols.Exists(token.Text, out nts);

            NonTerminalSymbolToken result = new NonTerminalSymbolToken(token.Statement, nts, token.Text, token.CharacterPosition);
            result.FlatListIndex = token.FlatListIndex;
            return result;
        }
    }

    /// <summary>
    /// The name on the left of a rule's assignment.
    /// </summary>
    public class NonTerminalSymbolDeclaration : SymbolToken
    {
        internal NonTerminalSymbolDeclaration(GrammarStatement statement, string name, int charPos)
            : base(statement, name, charPos)
        {
        }

        public override StatementTokenType TokenType { get { return StatementTokenType.NonTerminalSymbolDeclaration; } }

        public NonTerminalSymbol NonTerminalSymbol
        {
            get
            {
                // Looked up by the declared name on each read, with nothing stored; null when the
                // grammar holds no such non-terminal.
                NonTerminalSymbol nts;
                this.Statement.Importer.Grammar.NonTerminalSymbols.Exists(this.Text, out nts);
                return nts;
            }
        }

        public override Symbol Symbol { get { return this.NonTerminalSymbol; } }
    }

    /// <summary>
    /// A TerminalSymbol element of a special sequence, holding the element's tokens.
    /// </summary>
    public class TerminalSymbolDeclaration : SymbolToken
    {
        internal TerminalSymbolDeclaration(SpecialSequence specialSequence, string name, List<StatementToken> tokens, int charPos)
            : base(specialSequence.Statement, name, charPos)
        {
            // The element's tokens become children, so Length spans them and XmlValueTokens finds
            // their values.
            this.TokenList.AddRange(tokens);
        }

        public override StatementTokenType TokenType { get { return StatementTokenType.TerminalSymbolDeclaration; } }

        public override Symbol Symbol
        {
            get
            {
                TerminalSymbol ts;
                // Looked up by the declared name on each read; null when the grammar has no such
                // terminal.
                this.Statement.Importer.Grammar.TerminalSymbols.Exists(this.Text, out ts);
                return ts;
            }
        }
    }

    /// <summary>
    /// A LexerState element of a special sequence, holding the element's tokens.
    /// </summary>
    public class LexerStateDeclaration : SymbolToken
    {
        internal LexerStateDeclaration(SpecialSequence specialSequence, string name, List<StatementToken> tokens, int charPos)
            : base(specialSequence.Statement, name, charPos)
        {
            this.TokenList.AddRange(tokens);
        }

        /// <summary>
        /// No Symbol override, so its Symbol and Context are null.
        /// </summary>
        public override StatementTokenType TokenType { get { return StatementTokenType.LexerStateDeclaration; } }
    }

    #endregion // Symbol tokens

    #region Special sequences and XML

    /// <summary>
    /// Text between two special-sequence symbols ("? ... ?"). When it holds XML (grammar
    /// properties, terminal symbols, lexer states, attributes of the next rule) the elements are
    /// read into tag and value tokens, which sit in the sequence relative to its start.
    /// </summary>
    public class SpecialSequence : StatementToken
    {
        /// <summary>
        /// Stays at the enum's default unless the content is recognized as XML.
        /// </summary>
        private readonly SpecialSequenceType specialSequenceType;
        /// <summary>
        /// Empty until the first opening tag is read.
        /// </summary>
        private string rootElementName = string.Empty;

        internal SpecialSequence(GrammarStatement statement, string text, int charPos)
            : base(statement, text, charPos)
        {
            string symbol = statement.Importer.Notation.SpecialSequenceSymbol;
            // Drops one symbol from each end: with a one-character symbol a text of length 10
            // leaves its 8 inner characters; a text shorter than two symbols leaves nothing.
            string content = text.Length >= symbol.Length * 2 ? text.Substring(symbol.Length, text.Length - symbol.Length * 2) : string.Empty;

            // The content counts as XML when its first non-blank character is '<'.
            if (content.TrimStart().StartsWith("<"))
            {
                this.specialSequenceType = SpecialSequenceType.Xml;
                // The offset counts the opening symbol, so each child's position is relative to
                // the sequence's own start.
                this.ReadXml(content, symbol.Length);
            }
        }

        public override StatementTokenType TokenType { get { return StatementTokenType.SpecialSequence; } }

        public SpecialSequenceType SpecialSequenceType { get { return this.specialSequenceType; } }

        /// <summary>
        /// A special sequence does not take part in the statement's meaning, whether or not it
        /// holds XML.
        /// </summary>
        internal override bool IsSignificant { get { return false; } }

        /// <summary>
        /// The name of the first element.
        /// </summary>
        internal string RootElementName { get { return this.rootElementName; } }

        /// <summary>
        /// Every value token of the sequence, in order, including those of declarations.
        /// </summary>
        internal List<XmlValueToken> XmlValueTokens
        {
            get
            {
                // A new list on every read; later changes to it do not reach the sequence.
                List<XmlValueToken> values = new List<XmlValueToken>();
                AddValueTokens(this.TokenList, values);
                return values;
            }
        }

        private static void AddValueTokens(List<StatementToken> tokens, List<XmlValueToken> values)
        {
            foreach (StatementToken token in tokens)
            {
                // A value token's own children are not searched, while any other token with
                // children is searched recursively.
                XmlValueToken value = token as XmlValueToken;
                if (value != null)
                    values.Add(value);
                else if (token.HasTokens)
                    AddValueTokens(token.TokenList, values);
            }
        }

        /// <summary>
        /// Makes parent the parent of the tokens, whose positions are relative to it.
        /// </summary>
        internal static void Reparent(List<StatementToken> tokens, StatementToken parent)
        {
            // Only the parent link changes: the tokens' offsets must already be relative to the
            // new parent, or their CharacterPosition moves.
            foreach (StatementToken token in tokens)
                token.Parent = parent;
        }

        private void ReadXml(string content, int offset)
        {
            // A stack of the open element names; joined with dots it names the current element in
            // full.
            List<string> openElements = new List<string>();
            int pos = 0;

            // Every pass consumes at least one character (a run of whitespace, a tag, or text up
            // to the next '<'), so the loop ends at the content's end.
            while (pos < content.Length)
            {
                int start = pos;
                StatementToken token;

                if (char.IsWhiteSpace(content[pos]))
                {
                    while (pos < content.Length && char.IsWhiteSpace(content[pos]))
                        pos++;

                    token = new WhitespaceToken(this.Statement, content.Substring(start, pos - start), offset + start);
                }
                else if (content[pos] == '<')
                {
                    int end = content.IndexOf('>', pos);
                    // A tag with no '>' takes the rest of the content.
                    if (end < 0)
                        end = content.Length - 1;

                    pos = end + 1;
                    string tagText = content.Substring(start, pos - start);
                    // Only a tag starting with "</" is closing; the name is trimmed of angle
                    // brackets, slashes and spaces at both ends, so "<Grammar>" and "</Grammar>"
                    // both give Grammar.
                    bool isOpening = !tagText.StartsWith("</");
                    string name = tagText.Trim('<', '>', '/', ' ');

                    if (isOpening)
                    {
                        // Only the first opening tag read while nothing is open sets the root
                        // name; later top-level elements leave it alone.
                        if (openElements.Count == 0 && this.rootElementName.Length == 0)
                            this.rootElementName = name;

                        openElements.Add(name);
                        // The full name includes the new element: opening Grammar and then Name
                        // gives "Grammar.Name".
                        token = new XmlTagToken(this.Statement, tagText, offset + start, name, string.Join(".", openElements.ToArray()), true);
                    }
                    else
                    {
                        // The full name is built from the stack before popping, so it matches the
                        // name its opening tag got; with nothing open it is just the tag's name.
                        string fullName = openElements.Count > 0 ? string.Join(".", openElements.ToArray()) : name;
                        token = new XmlTagToken(this.Statement, tagText, offset + start, name, fullName, false);

                        if (openElements.Count > 0)
                            openElements.RemoveAt(openElements.Count - 1);
                    }
                }
                else
                {
                    int end = content.IndexOf('<', pos);
                    // Text runs up to the next '<', or to the end when none follows.
                    pos = end < 0 ? content.Length : end;

                    string element = openElements.Count > 0 ? openElements[openElements.Count - 1] : string.Empty;
                    // The value belongs to the innermost open element: "Foo" inside Grammar then
                    // Name gets element Name and full name "Grammar.Name"; text outside any
                    // element gets empty names.
                    token = new XmlValueToken(this.Statement, content.Substring(start, pos - start), offset + start, element, string.Join(".", openElements.ToArray()));
                }

                // With the sequence as parent, the offset plus start counted here becomes an
                // absolute position through CharacterPosition.
                token.Parent = this;
                this.TokenList.Add(token);
            }
        }
    }

    public class XmlTagToken : StatementToken
    {
        private readonly string fullyQualifiedElementName;

        internal XmlTagToken(GrammarStatement statement, string text, int charPos, string elementName, string fullyQualifiedElementName, bool isOpening)
            : base(statement, text, charPos)
        {
            this.ElementName = elementName;
            this.fullyQualifiedElementName = fullyQualifiedElementName;
            this.IsOpening = isOpening;
        }

        public override StatementTokenType TokenType { get { return StatementTokenType.XmlTag; } }

        public string ElementName { get; internal set; }

        /// <summary>
        /// The names of the enclosing elements and this one, joined with dots.
        /// </summary>
        public string FullyQualifiedElementName { get { return this.fullyQualifiedElementName; } }

        public bool IsOpening { get; private set; }
    }

    /// <summary>
    /// The text of an element; UnescapedText resolves its character references.
    /// </summary>
    public class XmlValueToken : StatementToken
    {
        internal XmlValueToken(GrammarStatement statement, string text, int charPos, string elementName, string fullyQualifiedElementName)
            : base(statement, text, charPos)
        {
            this.ElementName = elementName;
            this.FullyQualifiedElementName = fullyQualifiedElementName;
        }

        public override StatementTokenType TokenType { get { return StatementTokenType.XmlValue; } }

        public string ElementName { get; private set; }

        public string FullyQualifiedElementName { get; private set; }

        public string UnescapedText
        {
            get { return UnescapeXml(this.Text); }
        }

        private static string UnescapeXml(string value)
        {
            return EbnfParser.RegexXmlEscapeCode.Replace(value, match =>
            {
                // The code is the match without its first and last characters, so a match such as
                // "&lt;" gives "lt".
                string code = match.Value.Substring(1, match.Value.Length - 2);
                switch (code)
                {
                    case "lt": return "<";
                    case "gt": return ">";
                    case "amp": return "&";
                    case "quot": return "\"";
                    case "apos": return "'";
                }

                // "#x" codes are read as hexadecimal and "#" codes as decimal: "#x41" and "#65"
                // both give the character with code 65.
                if (code.StartsWith("#x"))
                    return ((char)Convert.ToInt32(code.Substring(2), 16)).ToString();

                if (code.StartsWith("#"))
                    return ((char)int.Parse(code.Substring(1))).ToString();

                // A code that none of the cases knows is left as written.
                return match.Value;
            });
        }

        /// <summary>
        /// Escapes what would end the element (&amp;, &lt;, &gt;) or the special sequence (its
        /// symbol's characters, written as character references).
        /// </summary>
        internal static string EscapeXml(EbnfParserNotation notation, string value)
        {
            // Null or empty input comes back as it was.
            if (string.IsNullOrEmpty(value))
                return value;

            string symbol = notation.SpecialSequenceSymbol;
            StringBuilder sb = new StringBuilder(value.Length);

            foreach (char c in value)
            {
                switch (c)
                {
                    // The escaping goes character by character, so the ampersands this adds are
                    // never escaped a second time.
                    case '&': sb.Append("&amp;"); break;
                    case '<': sb.Append("&lt;"); break;
                    case '>': sb.Append("&gt;"); break;
                    default:
                        // A character that occurs in the special-sequence symbol is written as a
                        // decimal reference such as "&#N;", which the "#" branch of UnescapeXml
                        // turns back into that character.
                        if (symbol.IndexOf(c) >= 0)
                            sb.Append("&#").Append((int)c).Append(';');
                        else
                            sb.Append(c);
                        break;
                }
            }

            return sb.ToString();
        }
    }

    #endregion // Special sequences and XML

    #region EbnfParseResult

    /// <summary>
    /// The outcome of parsing an EBNF text: successful when no error was logged.
    /// </summary>
    public class EbnfParseResult
    {
        private readonly ReadOnlyCollection<EbnfParseError> errors;

        internal EbnfParseResult(IEnumerable<EbnfParseError> errors)
        {
            // The errors are copied into a new list, and null gives an empty one, so later changes
            // to the source do not reach the result.
            List<EbnfParseError> list = errors != null ? new List<EbnfParseError>(errors) : new List<EbnfParseError>();
            // List.Sort is not stable, so two errors at the same position may not keep the order
            // they were logged in.
            list.Sort((x, y) => x.CharacterPosition.CompareTo(y.CharacterPosition));
            this.errors = list.AsReadOnly();
        }

        /// <summary>
        /// One logged error of any reason makes the result unsuccessful.
        /// </summary>
        public bool Success { get { return this.errors.Count == 0; } }

        /// <summary>
        /// The errors in the order of their position.
        /// </summary>
        public ReadOnlyCollection<EbnfParseError> Errors { get { return this.errors; } }
    }

    /// <summary>
    /// An error found in an EBNF text, with its position (line and column are one-based).
    /// </summary>
    public class EbnfParseError
    {
        internal EbnfParseError(EbnfParser importer, int charPos, EbnfParseErrorReason reason, string text)
            : this(importer, charPos, reason, text, null)
        {
        }

        internal EbnfParseError(EbnfParser importer, int charPos, EbnfParseErrorReason reason, string text, Exception exception)
        {
            this.CharacterPosition = charPos;
            this.Reason = reason;
            this.Text = text;
            this.Exception = exception;

            // Without an importer both line and column stay 1; otherwise the importer computes
            // them from the position.
            int column = 1;
            this.Line = importer != null ? importer.GetLineNumber(charPos, out column) : 1;
            this.Column = column;
        }

        public EbnfParseErrorReason Reason { get; private set; }

        /// <summary>
        /// The text found at the error.
        /// </summary>
        public string Text { get; private set; }

        public int CharacterPosition { get; private set; }

        public int Line { get; private set; }

        public int Column { get; private set; }

        public Exception Exception { get; private set; }

        public override string ToString()
        {
            return string.Format("{0} '{1}' at line {2}, column {3}", this.Reason, this.Text, this.Line, this.Column);
        }
    }

    #endregion // EbnfParseResult
}
