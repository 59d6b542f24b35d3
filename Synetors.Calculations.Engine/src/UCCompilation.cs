/*
 * Compiles formula text into postfix tokens in three passes. Scan cuts the text into a flat list
 * of Grammatica tokens with 1-based columns. The recursive-descent parser then builds a tree of
 * productions with those tokens as leaves: ParseBinary handles one precedence level per call,
 * ParsePrefix handles signs and percent, and ParseTerm handles operands. Tokenize walks the tree
 * and emits each operand before its operator. lexTokens and position hold the state of a single
 * Parse call. Tokenize reads rootNode, so it needs a successful Parse first. Failures are thrown
 * as CalculationException and caught into Error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using PerCederberg.Grammatica.Runtime;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Compiles formula text in two steps: Parse reads the text into a parse tree (RootNode), and
	/// Tokenize turns the tree into the postfix tokens a formula evaluates (Tokens).
	/// </summary>
	/// <remarks>
	/// <p class="body">The grammar, loosest binding first: comparison (= &lt;&gt; != &lt; &gt;
	/// &lt;= &gt;=), concatenation (&amp;), addition (+ -), multiplication (* /), exponent (^),
	/// prefix sign (+ -), postfix percent (%). Terms are numbers, "text" (a doubled quote stands for
	/// one), TRUE and FALSE, references in brackets ([Total], [//calc/Total]) or as a bare name
	/// (Total), ranges ([From] : [To]), function calls (SUM(1, [Total])) and parenthesised
	/// formulas. A leading = is allowed.</p>
	/// </remarks>
	internal class UCCompilation
	{
		#region Members

		/// <summary>
		/// Shared by every instance built without a factory; created on the first such construction
		/// and reused after that.
		/// </summary>
		private static UltraCalcFunctionFactory defaultFactory;

		private UltraCalcFunctionFactory functionFactory;
		private ICalculationReference baseReference;
		private string formulaString;
		private Node rootNode;
		private UltraCalcFormulaTokenCollection tokens;
		/// <summary>
		/// Reset at the start of each Tokenize and set by AddFunction when any emitted function,
		/// operator or named, reports IsAlwaysDirty.
		/// </summary>
		private bool hasAlwaysDirty;
		private string error;
		private Exception parseException;

		// Parse state.
		private List<Token> lexTokens;
		/// <summary>
		/// Index in lexTokens of the next unread token; Peek, Accept, Expect and the parse methods
		/// advance it.
		/// </summary>
		private int position;

		#endregion // Members

		#region Constructor

		/// <summary>
		/// Without a factory the built-in functions are used.
		/// </summary>
		internal UCCompilation( UltraCalcFunctionFactory functionFactory )
		{
			if ( functionFactory == null )
			{
				if ( defaultFactory == null )
					defaultFactory = new UltraCalcFunctionFactory( );

				functionFactory = defaultFactory;
			}

			this.functionFactory = functionFactory;
		}

		#endregion // Constructor

		#region Properties

		internal string FormulaString { get { return this.formulaString; } }

		internal Node RootNode { get { return this.rootNode; } }

		internal UltraCalcFormulaTokenCollection Tokens { get { return this.tokens; } }

		internal bool HasAlwaysDirty { get { return this.hasAlwaysDirty; } }

		internal string Error { get { return this.error; } }

		internal Exception ParseException { get { return this.parseException; } }

		#endregion // Properties

		#region Parse

		/// <summary>
		/// Reads the formula into the parse tree. On a syntax error, returns false with Error and
		/// ParseException set.
		/// </summary>
		internal bool Parse( ICalculationReference reference, string formula )
		{
			this.baseReference = reference;
			this.formulaString = formula;
			this.rootNode = null;

			try
			{
				// A null formula scans as empty, and an empty token list fails in ParseTerm with
				// Error_UnexpectedEnd.
				this.lexTokens = Scan( formula ?? string.Empty );
				this.position = 0;

				// The root holds exactly one child, the whole expression, which Tokenize reads as
				// child 0.
				Production root = new Production( (int)UCparserConstants.FORMULA, "FORMULA", 1 );
				// Only one leading = is skipped; in "==1" the second = reaches ParseTerm and is a
				// syntax error.
				if ( this.Peek( UCparserConstants.OP_EQUAL ) )
					this.position++;

				root.AddChild( this.ParseBinary( 0 ) );
				// Tokens left over after a complete expression are an error, e.g. "1 2" parses 1
				// and then rejects NUMBER 2 at column 3.
				if ( this.position < this.lexTokens.Count )
					throw this.SyntaxError( this.lexTokens[ this.position ] );

				this.rootNode = root;
				return true;
			}
			catch ( CalculationException e )
			{
				this.parseException = e;
				this.error = e.Message;
				return false;
			}
		}

		#endregion // Parse

		#region Tokenize

		/// <summary>
		/// Turns the parse tree into postfix tokens. Fails, with Error set, on a function that the
		/// factory does not hold or that is called with a wrong number of arguments.
		/// </summary>
		internal bool Tokenize( )
		{
			// A fresh collection on each call; Tokens is replaced only on success, so after a
			// failure it keeps its earlier value.
			UltraCalcFormulaTokenCollection collection = new UltraCalcFormulaTokenCollection( );
			this.hasAlwaysDirty = false;

			try
			{
				this.Emit( this.rootNode.GetChildAt( 0 ), collection );
			}
			catch ( CalculationException e )
			{
				this.error = e.Message;
				return false;
			}

			collection.TrimToSize( );
			this.tokens = collection;
			return true;
		}

		private void Emit( Node node, UltraCalcFormulaTokenCollection collection )
		{
			// Leaves (numbers, quoted text, bare names, bracketed references) each become one
			// value token.
			Token token = node as Token;
			if ( token != null )
			{
				collection.Add( new UltraCalcValueToken( this.TokenValue( token ) ) );
				return;
			}

			switch ( (UCparserConstants)node.Id )
			{
				// RANGE children are reference, colon, reference; both ends have their brackets
				// stripped.
				case UCparserConstants.RANGE:
					UCReference range = new UCReference( ReferenceName( (Token)node.GetChildAt( 0 ) ), ReferenceName( (Token)node.GetChildAt( 2 ) ) );
					collection.Add( new UltraCalcValueToken( new CalculationValue( range ) ) );
					return;

				// Arguments are emitted in order before the function token, e.g. SUM(1, [Total])
				// gives 1, Total, SUM/2. Each FUNC_ARG wraps one expression, hence the second
				// GetChildAt(0).
				case UCparserConstants.FUNCTION:
					Token id = (Token)node.GetChildAt( 0 );
					Node args = node.GetChildAt( 1 );
					for ( int i = 0; i < args.ChildCount; i++ )
						this.Emit( args.GetChildAt( i ).GetChildAt( 0 ), collection );

					CalculationFunction function = this.functionFactory[ id.Image ];
					if ( function == null )
						throw new CalculationException( SR.GetString( "Error_UnknownFunction", id.Image ) );

					// With MinArgs 1 and MaxArgs 3, a call with 0 or 4 arguments fails here before
					// any function token is added.
					if ( args.ChildCount < function.MinArgs || args.ChildCount > function.MaxArgs )
						throw new CalculationException( SR.GetString( "Error_FunctionArgumentCount", id.Image, function.MinArgs, function.MaxArgs, args.ChildCount ) );

					this.AddFunction( collection, function, args.ChildCount, null );
					return;

				// PREFIX_OP children are sign then operand; the operand comes first in output, so
				// "-[A]" gives A, UnaryMinus.
				case UCparserConstants.PREFIX_OP:
					this.Emit( node.GetChildAt( 1 ), collection );
					bool minus = node.GetChildAt( 0 ).Id == (int)UCparserConstants.OP_MINUS;
					this.AddFunction( collection, minus ? (CalculationFunction)new UltraCalcFunctionUnaryMinus( ) : new UltraCalcFunctionUnaryPlus( ), 1,
						minus ? UltraCalcOperatorFunction.UnaryMinus : UltraCalcOperatorFunction.UnaryPlus );
					return;

				// Repeated percents nest, so "5%%" gives 5, Percent, Percent.
				case UCparserConstants.POSTFIX_OP:
					this.Emit( node.GetChildAt( 0 ), collection );
					this.AddFunction( collection, new UltraCalcFunctionPercent( ), 1, UltraCalcOperatorFunction.Percent );
					return;

				// Reached by the five binary term productions, whose children are always left,
				// operator, right; "1+2*3" gives 1 2 3 * +.
				default:
					// A binary term: left operand, operator, right operand.
					this.Emit( node.GetChildAt( 0 ), collection );
					this.Emit( node.GetChildAt( 2 ), collection );
					UltraCalcOperatorFunction op;
					// Only binary operator ids reach here, so OperatorFunction's fallback covers
					// both OP_NE (<>) and OP_ALT_NE (!=).
					CalculationFunction opFunction = OperatorFunction( (UCparserConstants)node.GetChildAt( 1 ).Id, out op );
					this.AddFunction( collection, opFunction, 2, op );
					return;
			}
		}

		private void AddFunction( UltraCalcFormulaTokenCollection collection, CalculationFunction function, int argumentCount, UltraCalcOperatorFunction? op )
		{
			// Every function token passes through here, so HasAlwaysDirty reflects the whole
			// formula.
			if ( function.IsAlwaysDirty )
				this.hasAlwaysDirty = true;

			collection.Add( new UltraCalcFunctionToken( function, argumentCount, op ) );
		}

		private CalculationValue TokenValue( Token token )
		{
			switch ( (UCparserConstants)token.Id )
			{
				case UCparserConstants.NUMBER:
					// Parsed with the invariant culture, so the decimal separator is always '.'
					// whatever the current culture.
					return new CalculationValue( double.Parse( token.Image, NumberStyles.Float, CultureInfo.InvariantCulture ) );
				case UCparserConstants.QUOTED_STRING:
					// Drops the outer quotes and turns each doubled quote into one: "say ""hi"""
					// becomes say "hi".
					return new CalculationValue( token.Image.Substring( 1, token.Image.Length - 2 ).Replace( "\"\"", "\"" ) );
				case UCparserConstants.TEXT:
					// The names true and false become booleans; any other bare name is a reference
					// by that name.
					if ( RefParser.AreStringsEqual( token.Image, "true", true ) )
						return new CalculationValue( true );
					if ( RefParser.AreStringsEqual( token.Image, "false", true ) )
						return new CalculationValue( false );
					return new CalculationValue( new UCReference( token.Image ) );
				default:
					// Bracketed REFERENCE tokens arrive here.
					return new CalculationValue( new UCReference( ReferenceName( token ) ) );
			}
		}

		private static string ReferenceName( Token token )
		{
			string image = token.Image;
			// [Total] becomes Total; other token images pass unchanged.
			return token.Id == (int)UCparserConstants.REFERENCE ? image.Substring( 1, image.Length - 2 ) : image;
		}

		private static CalculationFunction OperatorFunction( UCparserConstants id, out UltraCalcOperatorFunction op )
		{
			switch ( id )
			{
				case UCparserConstants.OP_PLUS: op = UltraCalcOperatorFunction.Add; return new UltraCalcFunctionPlus( );
				case UCparserConstants.OP_MINUS: op = UltraCalcOperatorFunction.Subtract; return new UltraCalcFunctionMinus( );
				case UCparserConstants.OP_TIMES: op = UltraCalcOperatorFunction.Multiply; return new UltraCalcFunctionMultiply( );
				case UCparserConstants.OP_DIV: op = UltraCalcOperatorFunction.Divide; return new UltraCalcFunctionDivide( );
				case UCparserConstants.OP_EXPON: op = UltraCalcOperatorFunction.Exponent; return new UltraCalcFunctionPower( );
				case UCparserConstants.OP_CONCAT: op = UltraCalcOperatorFunction.Concatenate; return new UltraCalcFunctionConcat( );
				case UCparserConstants.OP_EQUAL: op = UltraCalcOperatorFunction.Equal; return new UltraCalcFunctionEqual( );
				case UCparserConstants.OP_GT: op = UltraCalcOperatorFunction.GreaterThan; return new UltraCalcFunctionGT( );
				case UCparserConstants.OP_LT: op = UltraCalcOperatorFunction.LessThan; return new UltraCalcFunctionLT( );
				case UCparserConstants.OP_GE: op = UltraCalcOperatorFunction.GreaterThanOrEqual; return new UltraCalcFunctionGE( );
				case UCparserConstants.OP_LE: op = UltraCalcOperatorFunction.LessThanOrEqual; return new UltraCalcFunctionLE( );
				default: op = UltraCalcOperatorFunction.NotEqual; return new UltraCalcFunctionNE( );
			}
		}

		#endregion // Tokenize

		#region Parser

		// Binary levels, loosest first; each is left associative.
		private static readonly UCparserConstants[ ][ ] levelOperators =
		{
			new[ ] { UCparserConstants.OP_EQUAL, UCparserConstants.OP_NE, UCparserConstants.OP_ALT_NE, UCparserConstants.OP_GT, UCparserConstants.OP_LT, UCparserConstants.OP_GE, UCparserConstants.OP_LE },
			new[ ] { UCparserConstants.OP_CONCAT },
			new[ ] { UCparserConstants.OP_PLUS, UCparserConstants.OP_MINUS },
			new[ ] { UCparserConstants.OP_TIMES, UCparserConstants.OP_DIV },
			new[ ] { UCparserConstants.OP_EXPON },
		};

		/// <summary>
		/// Production id for each level, matched by index with levelOperators; Emit's default case
		/// relies on these being the binary productions.
		/// </summary>
		private static readonly UCparserConstants[ ] levelTerms =
		{
			UCparserConstants.COMPARISON_TERM, UCparserConstants.CONCAT_TERM, UCparserConstants.ADDITIVE_TERM, UCparserConstants.MULT_TERM, UCparserConstants.EXPON_TERM
		};

		/// <summary>
		/// Level 5 equals levelOperators.Length and drops to prefix parsing. The loop makes each
		/// level left associative: "8-3-2" is (8-3)-2 and "2^3^2" is (2^3)^2 = 64. Comparison binds
		/// loosest, so "1+1=2" is (1+1)=2.
		/// </summary>
		private Node ParseBinary( int level )
		{
			if ( level == levelOperators.Length )
				return this.ParsePrefix( );

			Node left = this.ParseBinary( level + 1 );
			while ( this.position < this.lexTokens.Count && Array.IndexOf( levelOperators[ level ], (UCparserConstants)this.lexTokens[ this.position ].Id ) >= 0 )
			{
				Token op = this.lexTokens[ this.position++ ];
				// The new term takes its column from its left operand.
				Production term = new Production( (int)levelTerms[ level ], levelTerms[ level ].ToString( ), left.StartColumn );
				term.AddChild( left );
				term.AddChild( op );
				term.AddChild( this.ParseBinary( level + 1 ) );
				left = term;
			}
			return left;
		}

		private Node ParsePrefix( )
		{
			// Signs sit below the exponent level and so bind tighter. In "-2^2", level 4 first
			// gets PREFIX(-,2) from ParsePrefix, then sees ^, giving (-2)^2 = 4. Repeated signs
			// nest: "--1" is -(-(1)).
			if ( this.Peek( UCparserConstants.OP_MINUS ) || this.Peek( UCparserConstants.OP_PLUS ) )
			{
				Token sign = this.lexTokens[ this.position++ ];
				Production prefix = new Production( (int)UCparserConstants.PREFIX_OP, "PREFIX_OP", sign.StartColumn );
				prefix.AddChild( sign );
				prefix.AddChild( this.ParsePrefix( ) );
				return prefix;
			}

			// Percent binds tighter than a sign, so "-50%" is -(50%).
			Node term = this.ParseTerm( );
			while ( this.Peek( UCparserConstants.OP_PERCENT ) )
			{
				Production postfix = new Production( (int)UCparserConstants.POSTFIX_OP, "POSTFIX_OP", term.StartColumn );
				postfix.AddChild( term );
				postfix.AddChild( this.lexTokens[ this.position++ ] );
				term = postfix;
			}
			return term;
		}

		/// <summary>
		/// Parentheses leave no node of their own; the inner expression is returned directly.
		/// </summary>
		private Node ParseTerm( )
		{
			if ( this.position >= this.lexTokens.Count )
				throw new CalculationException( SR.GetString( "Error_UnexpectedEnd" ) );

			Token token = this.lexTokens[ this.position++ ];
			switch ( (UCparserConstants)token.Id )
			{
				case UCparserConstants.NUMBER:
				case UCparserConstants.QUOTED_STRING:
					return token;

				case UCparserConstants.LEFT_PAREN:
					Node inner = this.ParseBinary( 0 );
					this.Expect( UCparserConstants.RIGHT_PAREN );
					return inner;

				// A range needs a bracketed reference on both sides; in "[A]:B" the B is TEXT, and
				// Expect rejects it.
				case UCparserConstants.REFERENCE:
					if ( !this.Peek( UCparserConstants.RANGE_SEP ) )
						return token;

					Production range = new Production( (int)UCparserConstants.RANGE, "RANGE", token.StartColumn );
					range.AddChild( token );
					range.AddChild( this.lexTokens[ this.position++ ] );
					range.AddChild( this.Expect( UCparserConstants.REFERENCE ) );
					return range;

				// A bare name followed by ( is a function call; otherwise it is a name. "NOW()"
				// gives a FUNC_ARGS with no children, and commas separate further arguments.
				case UCparserConstants.TEXT:
					if ( !this.Peek( UCparserConstants.LEFT_PAREN ) )
						return token;

					this.position++;
					Production function = new Production( (int)UCparserConstants.FUNCTION, "FUNCTION", token.StartColumn );
					Production args = new Production( (int)UCparserConstants.FUNC_ARGS, "FUNC_ARGS", token.StartColumn );
					// The TEXT token is replaced by a FUNC_ID token with the same image and
					// column, so Emit can cast child 0 to Token.
					function.AddChild( new Token( (int)UCparserConstants.FUNC_ID, "FUNC_ID", token.Image, token.StartColumn ) );
					function.AddChild( args );
					if ( !this.Peek( UCparserConstants.RIGHT_PAREN ) )
					{
						do
						{
							Production arg = new Production( (int)UCparserConstants.FUNC_ARG, "FUNC_ARG", token.StartColumn );
							arg.AddChild( this.ParseBinary( 0 ) );
							args.AddChild( arg );
						}
						while ( this.Accept( UCparserConstants.ARG_SEP ) );
					}
					this.Expect( UCparserConstants.RIGHT_PAREN );
					return function;

				default:
					throw this.SyntaxError( token );
			}
		}

		/// <summary>
		/// Returns false at the end of input instead of throwing.
		/// </summary>
		private bool Peek( UCparserConstants id )
		{
			return this.position < this.lexTokens.Count && this.lexTokens[ this.position ].Id == (int)id;
		}

		private bool Accept( UCparserConstants id )
		{
			if ( !this.Peek( id ) )
				return false;

			this.position++;
			return true;
		}

		/// <summary>
		/// The token is consumed before its id is checked, so a mismatch is reported at that token.
		/// </summary>
		private Token Expect( UCparserConstants id )
		{
			if ( this.position >= this.lexTokens.Count )
				throw new CalculationException( SR.GetString( "Error_UnexpectedEnd" ) );

			Token token = this.lexTokens[ this.position++ ];
			if ( token.Id != (int)id )
				throw this.SyntaxError( token );

			return token;
		}

		private CalculationException SyntaxError( Token token )
		{
			return new CalculationException( SR.GetString( "Error_UnexpectedToken" ), 1, token.StartColumn,
				new object[ ] { CalculationException.LocationPlaceholder, token.Image } );
		}

		#endregion // Parser

		#region Scanner

		/// <summary>
		/// FindIndex returns the first match, so the two-character operators come before &lt;, &gt;
		/// and =. This array and operatorIds must stay the same length and order.
		/// </summary>
		private static readonly string[ ] operatorImages = { "<>", "!=", ">=", "<=", "(", ")", ",", ":", "=", ">", "<", "&", "+", "-", "*", "/", "^", "%" };

		private static readonly UCparserConstants[ ] operatorIds =
		{
			UCparserConstants.OP_NE, UCparserConstants.OP_ALT_NE, UCparserConstants.OP_GE, UCparserConstants.OP_LE,
			UCparserConstants.LEFT_PAREN, UCparserConstants.RIGHT_PAREN, UCparserConstants.ARG_SEP, UCparserConstants.RANGE_SEP,
			UCparserConstants.OP_EQUAL, UCparserConstants.OP_GT, UCparserConstants.OP_LT, UCparserConstants.OP_CONCAT,
			UCparserConstants.OP_PLUS, UCparserConstants.OP_MINUS, UCparserConstants.OP_TIMES, UCparserConstants.OP_DIV,
			UCparserConstants.OP_EXPON, UCparserConstants.OP_PERCENT
		};

		/// <summary>
		/// Splits the text into tokens, leaving out white space.
		/// </summary>
		private static List<Token> Scan( string text )
		{
			List<Token> list = new List<Token>( );
			int i = 0;
			while ( i < text.Length )
			{
				char c = text[ i ];
				int start = i;

				if ( char.IsWhiteSpace( c ) )
				{
					i++;
					continue;
				}

				// A number starts with a digit or with '.' followed by a digit, so ".5" is a
				// number. It then takes any run of digits and dots.
				if ( char.IsDigit( c ) || ( c == '.' && i + 1 < text.Length && char.IsDigit( text[ i + 1 ] ) ) )
				{
					while ( i < text.Length && ( char.IsDigit( text[ i ] ) || text[ i ] == '.' ) )
						i++;
					// The exponent is taken only when a digit follows e, e+ or e-: "2E+3" is one
					// token, while "1e" is NUMBER 1 then TEXT e.
					if ( i < text.Length && ( text[ i ] == 'e' || text[ i ] == 'E' ) )
					{
						int exponent = i + 1;
						if ( exponent < text.Length && ( text[ exponent ] == '+' || text[ exponent ] == '-' ) )
							exponent++;
						if ( exponent < text.Length && char.IsDigit( text[ exponent ] ) )
						{
							i = exponent;
							while ( i < text.Length && char.IsDigit( text[ i ] ) )
								i++;
						}
					}
					list.Add( NewToken( UCparserConstants.NUMBER, text, start, i ) );
					continue;
				}

				if ( c == '"' )
				{
					i++;
					// Stops at a quote that is not doubled; for a doubled quote, ++i steps onto
					// the second quote and i++ passes it. So "a""b" is one token.
					while ( i < text.Length && ( text[ i ] != '"' || ( i + 1 < text.Length && text[ i + 1 ] == '"' && ++i > 0 ) ) )
						i++;
					// Reaching the end of the text means the closing quote is missing.
					if ( i >= text.Length )
						throw new CalculationException( SR.GetString( "Error_UnterminatedString" ) );
					list.Add( NewToken( UCparserConstants.QUOTED_STRING, text, start, ++i ) );
					continue;
				}

				// A reference runs to the first ']', so a name cannot contain ']' and brackets do
				// not nest.
				if ( c == '[' )
				{
					i = text.IndexOf( ']', i );
					if ( i < 0 )
						throw new CalculationException( SR.GetString( "Error_UnterminatedString" ) );
					list.Add( NewToken( UCparserConstants.REFERENCE, text, start, ++i ) );
					continue;
				}

				// After a leading letter or underscore, names may hold letters, digits,
				// underscores and dots, so Sheet.Total is one token.
				if ( char.IsLetter( c ) || c == '_' )
				{
					while ( i < text.Length && ( char.IsLetterOrDigit( text[ i ] ) || text[ i ] == '_' || text[ i ] == '.' ) )
						i++;
					list.Add( NewToken( UCparserConstants.TEXT, text, start, i ) );
					continue;
				}

				// Any other character that starts no operator, such as '#', is an error at its
				// 1-based column.
				int op = Array.FindIndex( operatorImages, o => string.CompareOrdinal( text, i, o, 0, o.Length ) == 0 );
				if ( op < 0 )
					throw new CalculationException( SR.GetString( "Error_UnexpectedToken" ), 1, start + 1,
						new object[ ] { CalculationException.LocationPlaceholder, c.ToString( ) } );

				i += operatorImages[ op ].Length;
				list.Add( NewToken( operatorIds[ op ], text, start, i ) );
			}
			return list;
		}

		private static Token NewToken( UCparserConstants id, string text, int start, int end )
		{
			// Columns are 1-based, matching what SyntaxError reports.
			return new Token( (int)id, id.ToString( ), text.Substring( start, end - start ), start + 1 );
		}

		#endregion // Scanner
	}
}
