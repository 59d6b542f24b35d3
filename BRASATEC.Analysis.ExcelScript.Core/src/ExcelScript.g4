grammar ExcelScript;

@lexer::members
{
	public ExcelScriptLexer(ICharStream input, System.Globalization.CultureInfo locale) : this(input)
	{
		this.listseparator = System.Convert.ToInt32(locale.TextInfo.ListSeparator[0]);
		this.decimalseparator = System.Convert.ToInt32(locale.NumberFormat.NumberDecimalSeparator[0]);

		//to prevent ambigous grammer when List and Decimal separator are the same, use semi-colon as list delimeter.
		if( (listseparator == (int)','  && decimalseparator == (int)','))
			this.listseparator = 59; //Semi-Colon
	}

	private int listseparator = (int)',';
	private int decimalseparator = (int)'.';

}

/*
 * Parser rules
 */

// MainExpression takes no EOF: the evaluator returns the result of its last child.
formula
	: numberLiteral EOF		# SingleNumberLiteral
	| Identifier EOF		# SingleIdentifier
	| expression			# MainExpression
	;

expression
	: primary														# PrimaryExpression
	| <assoc=right> expression PowOperator expression				# MulDivPowModExpression
	| (AddOperator | SubOperator) expression						# UnarySignExpression
	| expression (MulOperator | DivOperator | '%') expression		# MulDivPowModExpression
	| expression (AddOperator | SubOperator) expression				# AddSubExpression
	| expression (LtOperator | LeOperator | GtOperator | GeOperator) expression	# CompareExpression
	| expression (EqOperator | NeqOperator) expression				# EqualCompareExpression
	;

primary
	: '(' expression ')'			# ParenExpression
	| Identifier arguments			# FunctionCallExpression
	| Identifier					# IdentifierExpression
	| numberLiteral					# NumberLiteralRule
	| booleanLiteral				# BooleanLiteralRule
	;

numberLiteral
	: IntegerLiteral
	| FloatingPointLiteral
	;

booleanLiteral
	: TrueKeyword
	| FalseKeyword
	;

arguments
	: '(' expressionList? ')'
	;

expressionList
	: expression (ListSeparator expression)*
	;

/*
 * Lexer rules
 */

AddOperator : '+' ;
SubOperator : '-' ;
MulOperator : '*' ;
DivOperator : '/' ;
PowOperator : '^' ;
EqOperator : '=' ;
NeqOperator : '<>' ;
LeOperator : '<=' ;
GeOperator : '>=' ;
LtOperator : '<' ;
GtOperator : '>' ;

// The list and decimal separators depend on the locale given to the lexer.
ListSeparator : { _input.La(1) == this.listseparator}? . ;
DecimalSeparator : { _input.La(1) == this.decimalseparator}? . ;

TrueKeyword : [Tt][Rr][Uu][Ee] ;
FalseKeyword : [Ff][Aa][Ll][Ss][Ee] ;

Identifier : Letter (Letter | Digit)* ;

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
