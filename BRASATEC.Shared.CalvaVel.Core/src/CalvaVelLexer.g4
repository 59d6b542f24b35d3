lexer grammar CalvaVelLexer;

// Token types are fixed by TokenUtilities (friendly names, keyword, operator and statement-end
// sets), so the non-fragment rules below must keep this order.

@lexer::members
{
	private readonly bool enableExpandedVariableNames;
	private readonly int listSeparator = ',';
	private readonly int decimalSeparator = '.';

	/// <summary>
	/// The list and decimal separators come from the locale. Dotted names such as Q1.2 lex as one
	/// Symbol either way; the type checker decides whether the dots are loop indexes.
	/// </summary>
	public CalvaVelLexer(ICharStream input, bool enableExpandedVariableNames, System.Globalization.CultureInfo locale)
		: this(input)
	{
		this.enableExpandedVariableNames = enableExpandedVariableNames;
		var separators = TokenUtilities.GetCultureDependentSeparators(locale);
		this.listSeparator = separators.Item1;
		this.decimalSeparator = separators.Item2;
	}
}

ZeroLevelBinaryOperator : '^' ;
FirstLevelBinaryOperator : '*' | '/' | M O D ;
PlusOperator : '+' ;
MinusOperator : '-' ;
ThirdLevelBinaryOperator : '&' ;
EqualOperator : '=' ;
NotEqualOperator : '!=' | '<>' ;
RelationalOperator : '<' | '>' | '<=' | '>=' ;
FifthLevelBinaryOperator : A N D ;
SixthLevelBinaryOperator : O R ;
NotOperator : N O T ;

NumberToken : Digit+ (DecimalSeparator Digit+)? ;
BooleanToken : T R U E | F A L S E ;
StringToken : '"' (~["\r\n] | '""')* '"' ;

OpenParenthesis : '(' ;
CloseParenthesis : ')' ;
OpenBrace : '{' ;
CloseBrace : '}' ;

ListSeparator : { _input.La(1) == this.listSeparator }? . ;
DecimalSeparator : { _input.La(1) == this.decimalSeparator }? . ;

IfKeyword : I F ;
ElseKeyword : E L S E ;
// Closes a script inside an HTML block; outside one there is no mode to return to.
EndScriptTag : { _modeStack.Count > 0 }? '%]' -> popMode ;
ElseIfKeyword : E L S E I F ;
HtmlKeyword : B E G I N H T M L -> pushMode(HTML) ;
PerlKeyword : B E G I N P E R L -> pushMode(PERL) ;

Symbol : Letter (Letter | Digit)* ('.' (Letter | Digit)+)* ;

Comment : '//' ~[\r\n]* -> channel(HIDDEN) ;
NewLine : '\r'? '\n' ;
WhiteSpace : [ \t]+ -> channel(HIDDEN) ;
ErrorCharacter : . ;

mode HTML;

BeginScriptTag : '[%' -> pushMode(DEFAULT_MODE) ;
HtmlEndKeyword : E N D H T M L -> popMode ;
Html : ~[[\r\n]+ | '[' | [\r\n]+ ;

mode PERL;

PerlEndKeyword : E N D P E R L -> popMode ;
PerlNewLine : '\r'? '\n' ;
Perl : ~[\r\n]+ ;

fragment Letter : [a-zA-Z_] ;
fragment Digit : [0-9] ;
fragment A : [aA] ;
fragment B : [bB] ;
fragment D : [dD] ;
fragment E : [eE] ;
fragment F : [fF] ;
fragment G : [gG] ;
fragment H : [hH] ;
fragment I : [iI] ;
fragment L : [lL] ;
fragment M : [mM] ;
fragment N : [nN] ;
fragment O : [oO] ;
fragment P : [pP] ;
fragment R : [rR] ;
fragment S : [sS] ;
fragment T : [tT] ;
fragment U : [uU] ;
