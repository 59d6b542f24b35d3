grammar ScenarioScript;

@lexer::members
{
	public ScenarioScriptLexer(ICharStream input, System.Globalization.CultureInfo locale) : this(input)
	{
		this.listseparator = System.Convert.ToInt32(locale.TextInfo.ListSeparator[0]);
		this.decimalseparator = System.Convert.ToInt32(locale.NumberFormat.NumberDecimalSeparator[0]);

		// When the list and decimal separators are the same, ';' separates lists.
		if( (listseparator == (int)','  && decimalseparator == (int)','))
			this.listseparator = 59; //Semi-Colon
	}

	private int listseparator = (int)',';
	private int decimalseparator = (int)'.';

}

/*
 * Parser rules
 */

spec
	: NotAvailableLiteral EOF								# NotAvailable
	| numberliteral (ListSeparator numberliteral)* EOF		# LevelValueList
	| simplerangeexpression EOF								# SimpleRangeExpressionInSpec
	| '=' expressionlist									# FormulaExpression
	;

expressionlist
	: expression (ListSeparator expression)*
	;

expression
	: numberliteral						# LevelValueExpression
	| simplerangeexpression				# SimpleRangeExpressionInExpression
	| FunctionIdentifier arguments		# FunctionExpression
	;

simplerangeexpression
	: numberliteral '-' numberliteral	# SimpleRangeExpression
	;

numberliteral
	: '-'? IntegerLiteral
	| '-'? FloatingPointLiteral
	;

arguments
	: '(' argumentlist ')'
	;

argumentlist
	: numberliteral (ListSeparator numberliteral)*
	;

/*
 * Lexer rules
 */

// The list and decimal separators depend on the locale given to the lexer.
ListSeparator : { _input.La(1) == this.listseparator}? . ;
DecimalSeparator : { _input.La(1) == this.decimalseparator}? . ;

FunctionIdentifier : Letter+ ;

fragment Letter : [a-zA-Z_] ;
fragment Digit : [0-9] ;

IntegerLiteral : Digit+ ;

FloatingPointLiteral
	: Digit+ DecimalSeparator Digit* Exponent?
	| DecimalSeparator Digit+ Exponent?
	| Digit+ Exponent
	;

fragment Exponent : [eE] [+-]? Digit+ ;

WhiteSpace : [ \t\r\n]+ -> channel(HIDDEN) ;

NotAvailableLiteral : [Nn] '/' [Aa] ;
