/*
 * Models a grammar nonterminal. It belongs to one Grammar, owns a lazily created collection of
 * syntax rules headed by a single shared NonTerminalRule, and carries a priority flag used for
 * shift-reduce conflicts. Create registers a new symbol with its grammar. InitializeFrom and
 * CopyRules deep-copy rule trees into another symbol and grammar, and ParseAttributes reads the
 * priority flag from XML special sequences. The nested FirstTerminalDescriptor walks the rules to
 * find the leading terminal and the nonterminals reached before it, and caches that result until
 * the grammar's Version changes so it can answer left-recursion queries cheaply.
 */
using System;
using System.Collections.Generic;
using Synetors.SyntaxParsing.Ebnf;

namespace Synetors.SyntaxParsing
{
    /// <summary>
    /// Represents a NonTerminalSymbol in a <see cref="Grammar"/>.
    /// </summary>
    public class NonTerminalSymbol : Symbol
    {
        #region Member variables

        /// <summary>
        /// Never null for symbols made through Create, which rejects a null grammar;
        /// FirstTerminalDescriptor also refuses an owner without one.
        /// </summary>
        private Grammar grammar;
        /// <summary>
        /// Stays null until Rules is first read or assigned, which lets HasRules answer without
        /// allocating a collection.
        /// </summary>
        private SyntaxRulesCollection rules;
        /// <summary>
        /// Created on first use and then shared: Rules uses it as the parent of its collection, and
        /// GetRule returns it for every collection.
        /// </summary>
        private NonTerminalRule nonTerminalRule;
        private FirstTerminalDescriptor firstTerminalDescriptor;
        private bool hasPriority;

        #endregion Member variables

        #region Constructors

        internal NonTerminalSymbol(Grammar grammar, string name) : base(name)
        {
            this.grammar = grammar;
        }

        #endregion // Constructors

        #region Internal methods

        #region Create

        /// <summary>
        /// The constructor only records the grammar, while this also registers the new symbol by
        /// name in grammar.NonTerminalSymbols.
        /// </summary>
        internal static NonTerminalSymbol Create(Grammar grammar, string name)
        {
            if (grammar == null)
                throw new ArgumentNullException("grammar");

            NonTerminalSymbol nts = new NonTerminalSymbol(grammar, name);
            grammar.NonTerminalSymbols.AddHelper(name, nts);

            return nts;
        }

        #endregion // Create

        #region FirstTerminal

        /// <summary>
        /// Built once per symbol; the descriptor itself recomputes its answers whenever the
        /// grammar's Version changes.
        /// </summary>
        internal FirstTerminalDescriptor FirstTerminal
        {
            get
            {
                if (this.firstTerminalDescriptor == null)
                    this.firstTerminalDescriptor = new FirstTerminalDescriptor(this);

                return this.firstTerminalDescriptor;
            }
        }

        #endregion // FirstTerminal

        #region Grammar

        /// <summary>
        /// Gets the <see cref="Grammar"/> that this NonTerminalSymbol is defined for.
        /// </summary>
        public Grammar Grammar
        {
            get { return this.grammar; }
        }

        #endregion // Grammar

        #region Rules

        /// <summary>
        /// A colleciton of <see cref="SyntaxRuleBase">SyntaxRules</see> that comprise this NonTerminalSymbol.
        /// </summary>
        public SyntaxRulesCollection Rules
        {
            get
            {
                if (this.rules == null)
                    this.rules = new SyntaxRulesCollection(this.NonTerminalRule);

                return this.rules;
            }

            internal set
            {
                this.rules = value;
            }
        }

        internal bool HasRules
        {
            // Reads the field rather than Rules, so asking never creates an empty collection as a
            // side effect.
            get { return this.rules != null && this.rules.Count > 0; }
        }

        #endregion // Rules

        #region NonTerminalRule

        internal NonTerminalRule NonTerminalRule
        {
            get
            {
                if (this.nonTerminalRule == null)
                    this.nonTerminalRule = new NonTerminalRule(null, this);

                return this.nonTerminalRule;
            }
        }

        #endregion // NonTerminalRule

        #region IsStartSymbol

        /// <summary>
        /// Gets whether this nonterminal is the <see cref="Grammar.StartSymbol"/>.
        /// </summary>
        public bool IsStartSymbol
        {
            // True only when the grammar's StartSymbol is this very instance.
            get { return this.grammar != null && this.grammar.StartSymbol == this; }
        }

        internal bool IsStartSymbolResolved
        {
            get { return this.grammar != null && this.grammar.StartSymbolResolved == this; }
        }

        #endregion //IsStartSymbol Starting Symbol

        #region Parent

        /// <summary>
        /// Base symbols have no parent; RepetitionNonTerminalSymbol overrides this to return the
        /// symbol it was generated from.
        /// </summary>
        internal virtual NonTerminalSymbol Parent
        {
            get { return null; }
        }

        #endregion // Parent 

        #region HasPriority

        /// <summary>
        /// Gets or sets whether this nonterminal takes priority in the case of a shift-reduce conflict.
        /// </summary>
        public bool HasPriority
        {
            get { return this.hasPriority; }
            set
            {
                // Throws once the grammar is compiled, so priority can only change while the
                // grammar is being built; ParseAttributes and InitializeFrom write the field
                // directly and skip this check.
                this.VerifyPropertySet("HasPriority");
                this.hasPriority = value;
            }
        }

        #endregion // HasPriority

        #region IsRepetition

        internal virtual bool IsRepetition
        {
            get { return false; }
        }

        #endregion // IsRepetition

        #endregion // Internal methods

        #region Public methods

        #region ToString

        /// <summary>
        /// Returns a string representation of this instance.
        /// </summary>
        /// <returns>A string representation of this instance.</returns>
        public override string ToString()
        {
            return string.Format("NonTerminalSymbol '{0}'", this.Name);
        }

        #endregion // ToString

        #endregion // Public methods

        #region Private methods

        #region InitializeFrom

        internal static void InitializeFrom(NonTerminalSymbol source, NonTerminalSymbol destination)
        {
            // HasRules is checked first so that a source without rules does not get an empty
            // collection created; destination.Rules is created on demand.
            if (source.HasRules)
                CopyRules(source.Rules, destination.Rules, destination.grammar);

            destination.hasPriority = source.hasPriority;
        }

        /// <summary>
        /// Clones each rule into the destination collection. For rules that are not nonterminal
        /// references and have children, it recurses so the whole tree is copied, while nonterminal
        /// references are cloned without following them.
        /// </summary>
        internal static void CopyRules(SyntaxRulesCollection source, SyntaxRulesCollection destination, Grammar destinationGrammar)
        {
            foreach (SyntaxRuleBase syntaxRule in source)
            {
                SyntaxRuleBase clone = syntaxRule.Clone(destination, destinationGrammar);
                destination.AddHelper(clone, false);

                if (syntaxRule.HasRules && !syntaxRule.IsNonTerminal)
                {
                    SyntaxRule srOld = syntaxRule as SyntaxRule;
                    SyntaxRule srNew = clone as SyntaxRule;
                    CopyRules(srOld.Rules, srNew.Rules, destinationGrammar);
                }
            }
        }

        #endregion // InitializeFrom

        #region GetRule
        /// <summary>
        /// Every collection that refers to this symbol receives the same NonTerminalRule instance.
        /// </summary>
        internal override SyntaxRuleBase GetRule(SyntaxRulesCollection collection)
        {
            return this.NonTerminalRule;
        }
        #endregion // GetRule

        #region VerifyPropertySet

        private void VerifyPropertySet(string propertyName)
        {
            Grammar grammar = this.Grammar;

            if (grammar != null && grammar.IsCompiled)
                throw new Exception(Utilities.GetString("Grammar_Exception_CannotModify_Property", propertyName));
        }

        #endregion // VerifyPropertySet

        #region ParseAttributes

        /// <summary>
        /// Only XML special sequences without a Context are read, and element names are matched
        /// case-insensitively by lowering them. For haspriority, a value that bool.TryParse rejects
        /// leaves the flag unchanged. Statements are processed in order, so a later valid value
        /// overwrites an earlier one, and other elements are ignored.
        /// </summary>
        internal void ParseAttributes(IEnumerable<GrammarStatement> statements)
        {
            foreach (GrammarStatement statement in statements)
            {
                if (!statement.IsXmlSpecialSequence)
                    continue;

                foreach (StatementToken statementToken in statement.FlatList)
                {
                    SpecialSequence specialSequence = statementToken as SpecialSequence;

                    if (specialSequence == null || specialSequence.Context != null)
                        continue;

                    foreach (XmlValueToken xml in specialSequence.XmlValueTokens)
                    {
                        string element = xml.ElementName.ToLower();
                        string value = xml.UnescapedText;

                        switch (element)
                        {
                            case "haspriority":
                                bool b = false;
                                if (bool.TryParse(value, out b))
                                    this.hasPriority = b;
                                break;
                        }
                    }
                }
            }
        }

        #endregion // ParseAttributes

        #endregion // Private methods

        #region FirstTerminalDescriptor class

        /// <summary>
        /// Works out, for its owner, the terminal that the rule walk reaches first and whether the
        /// owner reaches itself before any terminal (direct left recursion). It also records the
        /// set of other nonterminals met on the way; nonTerminalPath is used as a set, and its
        /// values are placeholders.
        /// </summary>
        internal class FirstTerminalDescriptor
        {
            private NonTerminalSymbol owner;
            private TerminalRule firstTerminalRule;
            private Dictionary<NonTerminalSymbol, object> nonTerminalPath;
            /// <summary>
            /// Memo for IsLeftRecursive, cleared together with the other results when the grammar
            /// version changes.
            /// </summary>
            private Dictionary<NonTerminalSymbol, bool> alreadyChecked;
            /// <summary>
            /// Version the cached results belong to; Initialize does nothing while this matches the
            /// value it is given.
            /// </summary>
            private int grammarVersion;
            private bool isDirect;

            internal FirstTerminalDescriptor(NonTerminalSymbol owner)
            {
                if (owner == null)
                    throw new ArgumentNullException("owner");
                if (owner.grammar == null)
                    throw new ArgumentException(string.Format("NonTerminalSymbol '{0}' is not associated with a Grammar.", owner.Name));

                this.owner = owner;
            }

            private void Initialize(int grammarVersion)
            {
                if (this.grammarVersion == grammarVersion)
                    return;

                this.grammarVersion = grammarVersion;
                this.isDirect = false;
                this.firstTerminalRule = null;

                if (this.nonTerminalPath == null)
                    this.nonTerminalPath = new Dictionary<NonTerminalSymbol, object>();
                else
                    this.nonTerminalPath.Clear();

                if (this.alreadyChecked == null)
                    this.alreadyChecked = new Dictionary<NonTerminalSymbol, bool>();
                else
                    this.alreadyChecked.Clear();

                SyntaxRulesCollection syntaxRules = this.owner.Rules;

                // Records the terminal it is given and returns false, so firstTerminalRule holds
                // the last terminal Recurse passed in.
                TerminalRuleHandler terminalRuleHandler = new TerminalRuleHandler(delegate(TerminalRule tr)
                {
                    this.firstTerminalRule = tr;
                    return false;
                });

                // Another nonterminal is added to the path set and the walk continues. Reaching
                // the owner itself before any terminal was recorded marks direct left recursion.
                NonTerminalRuleHandler nonTerminalRuleHandler = new NonTerminalRuleHandler(delegate(NonTerminalRule rule)
                {
                    if (rule.NonTerminalSymbol != this.owner)
                    {
                        if (!this.nonTerminalPath.ContainsKey(rule.NonTerminalSymbol))
                            this.nonTerminalPath.Add(rule.NonTerminalSymbol, null);

                        return true;
                    }

                    if (this.firstTerminalRule == null)
                    {
                        this.isDirect = true;
                        return true;
                    }

                    return false;
                });

                syntaxRules.Recurse(this.owner, terminalRuleHandler, nonTerminalRuleHandler);
            }

            public bool IsDirect
            {
                get
                {
                    int version = owner.grammar.Version;
                    this.Initialize(version);

                    return this.isDirect;
                }
            }

            public NonTerminalSymbol NonTerminalSymbol
            {
                get { return owner; }
            }

            public TerminalRule FirstTerminalRule
            {
                get
                {
                    int version = owner.grammar.Version;
                    this.Initialize(version);

                    return this.firstTerminalRule;
                }
            }

            /// <summary>
            /// Example: if owner A has a rule starting with B and B's rules start with a terminal,
            /// nonTerminalPath holds B, so IsLeftRecursive(B) returns true with direct false. If
            /// A's rules reach A before any terminal, every query returns true with direct true.
            /// Answers are memoised per queried symbol.
            /// </summary>
            public bool IsLeftRecursive(NonTerminalSymbol nonTerminalSymbol, out bool direct)
            {
                bool val = false;

                int version = owner.grammar.Version;
                this.Initialize(version);

                direct = this.isDirect;
                if (direct)
                    return true;

                if (this.alreadyChecked.TryGetValue(nonTerminalSymbol, out val))
                    return val;

                bool result = this.nonTerminalPath.ContainsKey(nonTerminalSymbol);
                this.alreadyChecked.Add(nonTerminalSymbol, result);

                return result;
            }
        }
        #endregion
    }
}
