parser grammar CalvaVelParser;

// Generated after CalvaVelLexer.g4, whose CalvaVelLexer.tokens it reads (tokenVocab).

options
{
	tokenVocab = CalvaVelLexer;
	contextSuperClass = CalvaVelParserRuleContext;
}

main
	: script EOF
	;

script
	: scriptStatement (NewLine scriptStatement)*
	;

scriptStatement
	: (branch | htmlBlock | unverifiedBlock | expression)?
	;

branch
	: ifBranch elseIfBranch* elseBranch?
	;

ifBranch
	: IfKeyword expression NewLine* block
	;

elseIfBranch
	: NewLine* (ElseIfKeyword | ElseKeyword IfKeyword) expression NewLine* block
	;

elseBranch
	: NewLine* ElseKeyword NewLine* block
	;

block
	: OpenBrace NewLine* blockStatement (NewLine+ blockStatement)* NewLine* CloseBrace
	;

blockStatement
	: branch
	| expression
	;

htmlBlock
	: HtmlKeyword (Html | BeginScriptTag script EndScriptTag)* HtmlEndKeyword
	;

unverifiedBlock
	: PerlKeyword (Perl | PerlNewLine)* PerlEndKeyword
	;

// Alternatives are listed from the tightest binding operator to the loosest.
expression
	: OpenParenthesis expression CloseParenthesis												# ParenthesesExpression
	| Symbol OpenParenthesis (expression (ListSeparator expression)*)? CloseParenthesis		# FunctionCallExpression
	| IfKeyword OpenParenthesis expression ListSeparator expression (ListSeparator expression)? CloseParenthesis	# TernaryExpression
	| Symbol																					# Identifier
	| NumberToken																				# NumberLiteral
	| StringToken																				# StringLiteral
	| BooleanToken																				# BooleanLiteral
	| <assoc=right> expression ZeroLevelBinaryOperator expression								# ZeroLevelBinaryOpExpression
	| (PlusOperator | MinusOperator) expression													# UnaryOpExpression
	| expression FirstLevelBinaryOperator expression											# FirstLevelBinaryOpExpression
	| expression (PlusOperator | MinusOperator) expression										# SecondLevelBinaryOpExpression
	| expression ThirdLevelBinaryOperator expression											# ThirdLevelBinaryOpExpression
	| expression (EqualOperator | NotEqualOperator | RelationalOperator) expression				# FourthLevelBinaryOpExpression
	| NotOperator expression																	# UnaryOpExpression
	| expression FifthLevelBinaryOperator expression											# FifthLevelBinaryOpExpression
	| expression SixthLevelBinaryOperator expression											# SixthLevelBinaryOpExpression
	;
