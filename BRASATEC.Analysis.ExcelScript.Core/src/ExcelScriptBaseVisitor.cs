using System;
using System.Diagnostics.CodeAnalysis;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using DFA = Antlr4.Runtime.Dfa.DFA;
using ATN = Antlr4.Runtime.Atn.ATN;
using ATNConfigSet = Antlr4.Runtime.Atn.ATNConfigSet;
using DFAState = Antlr4.Runtime.Dfa.DFAState;
using ParserATNSimulator = Antlr4.Runtime.Atn.ParserATNSimulator;
using PredictionContextCache = Antlr4.Runtime.Atn.PredictionContextCache;
using IToken = Antlr4.Runtime.IToken;
using ParserRuleContext = Antlr4.Runtime.ParserRuleContext;
using Parser = Antlr4.Runtime.Parser;
using Lexer = Antlr4.Runtime.Lexer;
using ITokenStream = Antlr4.Runtime.ITokenStream;
using TokenStreamRewriter = Antlr4.Runtime.TokenStreamRewriter;
using IIntStream = Antlr4.Runtime.IIntStream;
using RecognitionException = Antlr4.Runtime.RecognitionException;
using Antlr4.Runtime.Sharpen;

namespace BRASATEC.Analysis.ExcelScript.Core {

/// <summary>
/// This class provides an empty implementation of <see cref="IExcelScriptVisitor{Result}"/>,
/// which can be extended to create a visitor which only needs to handle a subset
/// of the available methods.
/// </summary>
/// <typeparam name="Result">The return type of the visit operation.</typeparam>
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.4")]
[System.CLSCompliant(false)]
public class ExcelScriptBaseVisitor<Result> : AbstractParseTreeVisitor<Result>, IExcelScriptVisitor<Result>
{
	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.EqualCompareExpressionContext"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitEqualCompareExpression([NotNull] ExcelScriptParser.EqualCompareExpressionContext context)
	{
		return VisitChildren(context);
	}

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.FunctionCallExpressionContext"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitFunctionCallExpression([NotNull] ExcelScriptParser.FunctionCallExpressionContext context)
	{
		return VisitChildren(context);
	}

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.PrimaryExpressionContext"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitPrimaryExpression([NotNull] ExcelScriptParser.PrimaryExpressionContext context)
	{
		return VisitChildren(context);
	}

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.CompareExpressionContext"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitCompareExpression([NotNull] ExcelScriptParser.CompareExpressionContext context)
	{
		return VisitChildren(context);
	}

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.MulDivPowModExpressionContext"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitMulDivPowModExpression([NotNull] ExcelScriptParser.MulDivPowModExpressionContext context)
	{
		return VisitChildren(context);
	}

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.AddSubExpressionContext"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitAddSubExpression([NotNull] ExcelScriptParser.AddSubExpressionContext context)
	{
		return VisitChildren(context);
	}

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.UnarySignExpressionContext"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitUnarySignExpression([NotNull] ExcelScriptParser.UnarySignExpressionContext context)
	{
		return VisitChildren(context);
	}

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.ParenExpressionContext"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitParenExpression([NotNull] ExcelScriptParser.ParenExpressionContext context)
	{
		return VisitChildren(context);
	}

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.IdentifierExpressionContext"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitIdentifierExpression([NotNull] ExcelScriptParser.IdentifierExpressionContext context)
	{
		return VisitChildren(context);
	}

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.BooleanLiteralRuleContext"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitBooleanLiteralRule([NotNull] ExcelScriptParser.BooleanLiteralRuleContext context)
	{
		return VisitChildren(context);
	}

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.NumberLiteralRuleContext"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitNumberLiteralRule([NotNull] ExcelScriptParser.NumberLiteralRuleContext context)
	{
		return VisitChildren(context);
	}

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.SingleIdentifierContext"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitSingleIdentifier([NotNull] ExcelScriptParser.SingleIdentifierContext context)
	{
		return VisitChildren(context);
	}

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.SingleNumberLiteralContext"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitSingleNumberLiteral([NotNull] ExcelScriptParser.SingleNumberLiteralContext context)
	{
		return VisitChildren(context);
	}

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.MainExpressionContext"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitMainExpression([NotNull] ExcelScriptParser.MainExpressionContext context)
	{
		return VisitChildren(context);
	}

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.FormulaContext"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitFormula([NotNull] ExcelScriptParser.FormulaContext context)
	{
		return VisitChildren(context);
	}

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.expression"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitExpression([NotNull] ExcelScriptParser.ExpressionContext context)
	{
		return VisitChildren(context);
	}

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.primary"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitPrimary([NotNull] ExcelScriptParser.PrimaryContext context)
	{
		return VisitChildren(context);
	}

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.numberLiteral"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitNumberLiteral([NotNull] ExcelScriptParser.NumberLiteralContext context)
	{
		return VisitChildren(context);
	}

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.booleanLiteral"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitBooleanLiteral([NotNull] ExcelScriptParser.BooleanLiteralContext context)
	{
		return VisitChildren(context);
	}

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.arguments"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitArguments([NotNull] ExcelScriptParser.ArgumentsContext context)
	{
		return VisitChildren(context);
	}

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.expressionList"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitExpressionList([NotNull] ExcelScriptParser.ExpressionListContext context)
	{
		return VisitChildren(context);
	}
}
} // namespace BRASATEC.Analysis.ExcelScript.Core
