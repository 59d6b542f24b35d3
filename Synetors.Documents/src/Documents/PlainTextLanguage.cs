/*
 * Defines a plain-text language whose grammar reads input as zero or more lines, each holding a
 * single word or punctuation token, and shares one instance of it through Instance. The
 * constructor builds the grammar in a fixed order: general settings, terminal symbols, nonterminal
 * symbols, rules, then the start symbol. Later steps look up symbols by the names that earlier
 * steps added. Parse tables are supplied as literal arrays, and SupportsParsing reports false.
 */
#region Using directives

using System;
using System.Collections.Generic;
using Synetors.SyntaxParsing;
using Synetors.SyntaxParsing.Parser;
using LALRParser = Synetors.SyntaxParsing.Parser.LALRParser;

#endregion // Using directives

namespace Synetors.Documents
{
	/// <summary>
  /// Plain text language definition.
	/// </summary>
	public sealed class PlainTextLanguage : LanguageBase
	{
		/// <summary>
		/// Backing field for Instance; stays null until the first read of that property.
		/// </summary>
		private static PlainTextLanguage _Instance;

		/// <summary>
		/// Initializes an instance of PlainTextLanguage.
		/// </summary>
		public PlainTextLanguage() : base( new Grammar() )
		{
			Grammar grammar = this.Grammar;

			// Each step fills the Grammar handed to the base constructor; rules resolve terminals
			// and nonterminals by name and the start symbol looks up "Lines", so those symbols
			// must be added before either step runs.
			this.InitializeGrammarProperties( grammar );
			
			this.CreateTerminalSymbols( grammar );

			this.CreateNonTerminalSymbols( grammar );

			this.CreateSyntaxRules( grammar );

			this.SetStartSymbol( grammar );
		} // ~ctor

	    #region Properties

	    #region Instance

      /// <summary>
      /// Returns a singleton instance of the PlainTextLanguage object.
      /// </summary>
	    public static PlainTextLanguage Instance
	    {
	        get 
	        {
	            // The outer check skips the lock once the instance exists; the inner check under
	            // the lock stops two threads that both saw null from each building one. The
	            // constructor is public, so only callers going through this property share the
	            // object.
	            if (( _Instance == null))
	            {
	                lock(typeof(PlainTextLanguage))
                  if ( _Instance == null)
		                  _Instance = new PlainTextLanguage();
	            }

		        return _Instance; 
	        }
	    }

	    #endregion //Instance

	    #endregion //Properties

        #region Methods

	    #region InitializeGrammarProperties

		private void InitializeGrammarProperties( Grammar grammar )
		{
			grammar.Name = "Synetors Plain Text Language";
			// Line ends are a single line feed, reported under the symbol name NEWLINE, and runs
			// of spaces and tabs form the WS symbol.
			grammar.NewLineSequence = NewLineSequence.LineFeed;
			grammar.NewLineSymbolName = "NEWLINE";
			grammar.WhitespaceSymbolName = "WS";
			grammar.WhitespacePattern = @"[ \t]+";
		} // ~ InitializeGrammarProperties

	    #endregion // InitializeGrammarProperties
        
	    #region CreateTerminalSymbols

		private void CreateTerminalSymbols( Grammar grammar )
		{
			TerminalSymbolsCollection terminals = grammar.TerminalSymbols;
			// WORD takes one or more word characters and PUNCTUATION exactly one non-word
			// character, so by these patterns "can't!" splits into WORD "can", PUNCTUATION "'",
			// WORD "t", PUNCTUATION "!".
			terminals.Add( "WORD", @"[\w]+", TerminalSymbolComparison.RegularExpression );
			terminals.Add( "PUNCTUATION", @"\W", TerminalSymbolComparison.RegularExpression ); 
		} // ~CreateTerminalSymbols

	    #endregion // CreateTerminalSymbols       
        
	    #region CreateNonTerminalSymbols

		private void CreateNonTerminalSymbols( Grammar grammar )
		{
			NonTerminalSymbolsCollection nonTerminals = grammar.NonTerminalSymbols;
			// Names only; the rules that give these symbols meaning are attached in
			// CreateSyntaxRules.
			nonTerminals.Add( "Lines" );
			nonTerminals.Add( "Line" );
		} // ~CreateNonTerminalSymbols

	    #endregion // CreateNonTerminalSymbols        

	    #region CreateSyntaxRules

		private void CreateSyntaxRules( Grammar grammar )
		{
			NonTerminalSymbol nts = null;
			TerminalSymbolsCollection terminals = grammar.TerminalSymbols;
			NonTerminalSymbolsCollection nonTerminals = grammar.NonTerminalSymbols;

			nts = nonTerminals[ "Lines" ];
			CreateSyntaxRules_Lines( grammar, nts, nonTerminals, terminals );

			nts = nonTerminals[ "Line" ];
			CreateSyntaxRules_Line( grammar, nts, nonTerminals, terminals );
		} // ~CreateSyntaxRules


			#region CreateSyntaxRules_Lines

		private void CreateSyntaxRules_Lines( Grammar grammar, NonTerminalSymbol nts, NonTerminalSymbolsCollection nonTerminals, TerminalSymbolsCollection terminals )
		{
			nts.Rules.AddRepetitionRule( 0, null );// 0 or more lines
			// Rules[0] is the repetition just added to the fresh symbol, and the Line rule goes
			// inside it, so Lines means any number of Line entries, including none for empty
			// input.
			nts.Rules[ 0 ].GetRules().AddNonTerminalRule( nonTerminals[ "Line" ] );
		} // ~CreateSyntaxRules
			#endregion // CreateSyntaxRules_Lines

			#region CreateSyntaxRules_Line

		private void CreateSyntaxRules_Line( Grammar grammar, NonTerminalSymbol nts, NonTerminalSymbolsCollection nonTerminals, TerminalSymbolsCollection terminals )
		{
		  // One alternation whose two branches are single terminals, so each Line matches exactly
		  // one WORD or one PUNCTUATION token, not a whole text line.
		  nts.Rules.AddAlternationRule();
      nts.Rules[0].GetRules().AddTerminalRule(terminals["WORD"]);
      nts.Rules[0].GetRules().AddTerminalRule(terminals["PUNCTUATION"]);
		} // ~CreateSyntaxRules
			#endregion // CreateSyntaxRules_Line

	    #endregion // CreateSyntaxRules
        
	    #region SetStartSymbol

		private void SetStartSymbol( Grammar grammar )
		{
			// Lines is the root, so a whole document is read as a sequence of single-token Line
			// entries.
			grammar.StartSymbol = grammar.NonTerminalSymbols[ "Lines" ];
		} // ~SetStartSymbol       

	    #endregion // SetStartSymbol        

        #region GetLALRParseTableData
        
        /// <summary>
        /// Retrieves parse table data for a language that is known to parse with LALR(1).
        /// </summary>
        /// <param name="states">The set of parse states.</param>
        /// <param name="productionLookup">The mapping of the production id to the production symbol id.</param>
        /// <param name="ambiguousActions">A set of ambiguous actions that need to be resolved at runtime.</param>
        /// <returns>True if the hooking indices are set on the terminal symbosl and nonterminal symbols by this routine.</returns>
        protected internal override bool GetLALRParseTableData( out LALRParser.ParseState[] states, out int[] productionLookup, out LALRParser.AmbiguousParseAction[] ambiguousActions )
        {
            bool retVal = true;

          // Per the return contract, this call is what sets the symbol indices, which is why
          // retVal stays true.
          this.GenerateSymbolIds();

         // Seven states, indexed 0 to 6; within each state the short array and the long array have
         // equal lengths.
         states = new LALRParser.ParseState[7];
         List<int> productionInfos = new List<int>( 7 );

         // Seven production entries, one per Add, copied into productionLookup below; the initial
         // capacity equals the count, so the list never grows.
         productionInfos.Add( 7 );
         productionInfos.Add( 65544 );
         productionInfos.Add( 65544 );
         productionInfos.Add( 65545 );
         productionInfos.Add( 131081 );
         productionInfos.Add( 65543 );
         productionInfos.Add( 131082 );


         // State 0
      states[ 0 ] = new LALRParser.ParseState(
        new short[]{ 7, 9, 8, 4, 5, 3 },
        new long[]{ 25769934849, 21474967554, 12885032963, 4295032836, 8590000133, 196608 });

         // State 1
      states[ 1 ] = new LALRParser.ParseState(
        new short[]{ 3 },
        new long[]{ 262145 });

         // State 2
      states[ 2 ] = new LALRParser.ParseState(
        new short[]{ 8, 4, 5, 3 },
        new long[]{ 281492156710918, 4295032836, 8590000133, 21475033093 });

         // State 3
      states[ 3 ] = new LALRParser.ParseState(
        new short[]{ 3, 4, 5 },
        new long[]{ 12885098499, 12885098499, 12885098499 });

         // State 4
      states[ 4 ] = new LALRParser.ParseState(
        new short[]{ 3, 4, 5 },
        new long[]{ 4295163905, 4295163905, 4295163905 });

         // State 5
      states[ 5 ] = new LALRParser.ParseState(
        new short[]{ 3, 4, 5 },
        new long[]{ 8590131202, 8590131202, 8590131202 });

         // State 6
      states[ 6 ] = new LALRParser.ParseState(
        new short[]{ 3, 4, 5 },
        new long[]{ 17180065796, 17180065796, 17180065796 });


         productionLookup = productionInfos.ToArray();

         // Null here means no ambiguous actions are left to resolve at runtime for this grammar.
         ambiguousActions = null;
     
      return retVal;
        } // ~GetLALRParseTableData

        #endregion // GetLALRParseTableData    
    
    #endregion //Methods				

        #region Base class overrides

          #region Guid

        protected internal override Guid Guid
    		{
    			get
    			{
                  // Parsed from a constant string on every read, so each call returns an equal
                  // value identifying this language.
                  return new Guid("3813b257-1e01-4d2f-86d5-137d9f0e20e8");
              }
            }

          #endregion //Guid

            #region SupportsParsing

        protected internal override bool SupportsParsing
            {
                // Returns false regardless of the grammar and parse tables defined above.
                get { return false; }
            }

            #endregion //SupportsParsing

        #endregion // Base class overrides
	}
}
