using System;
using System.Diagnostics.CodeAnalysis;
using Antlr4.Runtime.Misc;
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
using IParseTreeListener = Antlr4.Runtime.Tree.IParseTreeListener;

namespace BRASATEC.Analysis.ExcelScript.Core {

/// <summary>
/// This class provides an empty implementation of <see cref="IExcelScriptListener"/>,
/// which can be extended to create a listener which only needs to handle a subset
/// of the available methods.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.4")]
[System.CLSCompliant(false)]
public class ExcelScriptBaseListener : IExcelScriptListener
{

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.EqualCompareExpressionContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterEqualCompareExpression([NotNull] ExcelScriptParser.EqualCompareExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.EqualCompareExpressionContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitEqualCompareExpression([NotNull] ExcelScriptParser.EqualCompareExpressionContext context) { }

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.FunctionCallExpressionContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterFunctionCallExpression([NotNull] ExcelScriptParser.FunctionCallExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.FunctionCallExpressionContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitFunctionCallExpression([NotNull] ExcelScriptParser.FunctionCallExpressionContext context) { }

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.PrimaryExpressionContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterPrimaryExpression([NotNull] ExcelScriptParser.PrimaryExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.PrimaryExpressionContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitPrimaryExpression([NotNull] ExcelScriptParser.PrimaryExpressionContext context) { }

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.CompareExpressionContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterCompareExpression([NotNull] ExcelScriptParser.CompareExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.CompareExpressionContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitCompareExpression([NotNull] ExcelScriptParser.CompareExpressionContext context) { }

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.MulDivPowModExpressionContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterMulDivPowModExpression([NotNull] ExcelScriptParser.MulDivPowModExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.MulDivPowModExpressionContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitMulDivPowModExpression([NotNull] ExcelScriptParser.MulDivPowModExpressionContext context) { }

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.AddSubExpressionContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterAddSubExpression([NotNull] ExcelScriptParser.AddSubExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.AddSubExpressionContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitAddSubExpression([NotNull] ExcelScriptParser.AddSubExpressionContext context) { }

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.UnarySignExpressionContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterUnarySignExpression([NotNull] ExcelScriptParser.UnarySignExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.UnarySignExpressionContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitUnarySignExpression([NotNull] ExcelScriptParser.UnarySignExpressionContext context) { }

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.ParenExpressionContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterParenExpression([NotNull] ExcelScriptParser.ParenExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.ParenExpressionContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitParenExpression([NotNull] ExcelScriptParser.ParenExpressionContext context) { }

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.IdentifierExpressionContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterIdentifierExpression([NotNull] ExcelScriptParser.IdentifierExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.IdentifierExpressionContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitIdentifierExpression([NotNull] ExcelScriptParser.IdentifierExpressionContext context) { }

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.BooleanLiteralRuleContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterBooleanLiteralRule([NotNull] ExcelScriptParser.BooleanLiteralRuleContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.BooleanLiteralRuleContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitBooleanLiteralRule([NotNull] ExcelScriptParser.BooleanLiteralRuleContext context) { }

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.NumberLiteralRuleContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterNumberLiteralRule([NotNull] ExcelScriptParser.NumberLiteralRuleContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.NumberLiteralRuleContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitNumberLiteralRule([NotNull] ExcelScriptParser.NumberLiteralRuleContext context) { }

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.SingleIdentifierContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterSingleIdentifier([NotNull] ExcelScriptParser.SingleIdentifierContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.SingleIdentifierContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitSingleIdentifier([NotNull] ExcelScriptParser.SingleIdentifierContext context) { }

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.SingleNumberLiteralContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterSingleNumberLiteral([NotNull] ExcelScriptParser.SingleNumberLiteralContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.SingleNumberLiteralContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitSingleNumberLiteral([NotNull] ExcelScriptParser.SingleNumberLiteralContext context) { }

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.MainExpressionContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterMainExpression([NotNull] ExcelScriptParser.MainExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.MainExpressionContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitMainExpression([NotNull] ExcelScriptParser.MainExpressionContext context) { }

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.FormulaContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterFormula([NotNull] ExcelScriptParser.FormulaContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.FormulaContext"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitFormula([NotNull] ExcelScriptParser.FormulaContext context) { }

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterExpression([NotNull] ExcelScriptParser.ExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitExpression([NotNull] ExcelScriptParser.ExpressionContext context) { }

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.primary"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterPrimary([NotNull] ExcelScriptParser.PrimaryContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.primary"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitPrimary([NotNull] ExcelScriptParser.PrimaryContext context) { }

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.numberLiteral"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterNumberLiteral([NotNull] ExcelScriptParser.NumberLiteralContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.numberLiteral"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitNumberLiteral([NotNull] ExcelScriptParser.NumberLiteralContext context) { }

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.booleanLiteral"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterBooleanLiteral([NotNull] ExcelScriptParser.BooleanLiteralContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.booleanLiteral"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitBooleanLiteral([NotNull] ExcelScriptParser.BooleanLiteralContext context) { }

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.arguments"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterArguments([NotNull] ExcelScriptParser.ArgumentsContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.arguments"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitArguments([NotNull] ExcelScriptParser.ArgumentsContext context) { }

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.expressionList"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterExpressionList([NotNull] ExcelScriptParser.ExpressionListContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.expressionList"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitExpressionList([NotNull] ExcelScriptParser.ExpressionListContext context) { }

	/// <inheritdoc/>
	/// <remarks>The default implementation does nothing.</remarks>
	public virtual void EnterEveryRule([NotNull] ParserRuleContext context) { }
	/// <inheritdoc/>
	/// <remarks>The default implementation does nothing.</remarks>
	public virtual void ExitEveryRule([NotNull] ParserRuleContext context) { }
	/// <inheritdoc/>
	/// <remarks>The default implementation does nothing.</remarks>
	public virtual void VisitTerminal([NotNull] Antlr4.Runtime.Tree.ITerminalNode node) { }
	/// <inheritdoc/>
	/// <remarks>The default implementation does nothing.</remarks>
	public virtual void VisitErrorNode([NotNull] Antlr4.Runtime.Tree.IErrorNode node) { }
}
} // namespace BRASATEC.Analysis.ExcelScript.Core
