using System;
using System.Diagnostics.CodeAnalysis;
using Antlr4.Runtime;
using Antlr4.Runtime.Atn;
using Antlr4.Runtime.Misc;
using DFA = Antlr4.Runtime.Dfa.DFA;
using Antlr4.Runtime.Sharpen;
using IParseTreeListener = Antlr4.Runtime.Tree.IParseTreeListener;

namespace BRASATEC.Analysis.ExcelScript.Core {
/// <summary>
/// This interface defines a complete listener for a parse tree produced by
/// <see cref="ExcelScriptParser"/>.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.4")]
[System.CLSCompliant(false)]
public interface IExcelScriptListener : IParseTreeListener {
	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.EqualCompareExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterEqualCompareExpression([NotNull] ExcelScriptParser.EqualCompareExpressionContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.EqualCompareExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitEqualCompareExpression([NotNull] ExcelScriptParser.EqualCompareExpressionContext context);

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.FunctionCallExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterFunctionCallExpression([NotNull] ExcelScriptParser.FunctionCallExpressionContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.FunctionCallExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitFunctionCallExpression([NotNull] ExcelScriptParser.FunctionCallExpressionContext context);

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.PrimaryExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterPrimaryExpression([NotNull] ExcelScriptParser.PrimaryExpressionContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.PrimaryExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitPrimaryExpression([NotNull] ExcelScriptParser.PrimaryExpressionContext context);

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.CompareExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterCompareExpression([NotNull] ExcelScriptParser.CompareExpressionContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.CompareExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitCompareExpression([NotNull] ExcelScriptParser.CompareExpressionContext context);

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.MulDivPowModExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterMulDivPowModExpression([NotNull] ExcelScriptParser.MulDivPowModExpressionContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.MulDivPowModExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitMulDivPowModExpression([NotNull] ExcelScriptParser.MulDivPowModExpressionContext context);

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.AddSubExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterAddSubExpression([NotNull] ExcelScriptParser.AddSubExpressionContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.AddSubExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitAddSubExpression([NotNull] ExcelScriptParser.AddSubExpressionContext context);

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.UnarySignExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterUnarySignExpression([NotNull] ExcelScriptParser.UnarySignExpressionContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.UnarySignExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitUnarySignExpression([NotNull] ExcelScriptParser.UnarySignExpressionContext context);

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.ParenExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterParenExpression([NotNull] ExcelScriptParser.ParenExpressionContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.ParenExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitParenExpression([NotNull] ExcelScriptParser.ParenExpressionContext context);

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.IdentifierExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterIdentifierExpression([NotNull] ExcelScriptParser.IdentifierExpressionContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.IdentifierExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitIdentifierExpression([NotNull] ExcelScriptParser.IdentifierExpressionContext context);

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.BooleanLiteralRuleContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterBooleanLiteralRule([NotNull] ExcelScriptParser.BooleanLiteralRuleContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.BooleanLiteralRuleContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitBooleanLiteralRule([NotNull] ExcelScriptParser.BooleanLiteralRuleContext context);

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.NumberLiteralRuleContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterNumberLiteralRule([NotNull] ExcelScriptParser.NumberLiteralRuleContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.NumberLiteralRuleContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitNumberLiteralRule([NotNull] ExcelScriptParser.NumberLiteralRuleContext context);

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.SingleIdentifierContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterSingleIdentifier([NotNull] ExcelScriptParser.SingleIdentifierContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.SingleIdentifierContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitSingleIdentifier([NotNull] ExcelScriptParser.SingleIdentifierContext context);

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.SingleNumberLiteralContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterSingleNumberLiteral([NotNull] ExcelScriptParser.SingleNumberLiteralContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.SingleNumberLiteralContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitSingleNumberLiteral([NotNull] ExcelScriptParser.SingleNumberLiteralContext context);

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.MainExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterMainExpression([NotNull] ExcelScriptParser.MainExpressionContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.MainExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitMainExpression([NotNull] ExcelScriptParser.MainExpressionContext context);

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.FormulaContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterFormula([NotNull] ExcelScriptParser.FormulaContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.FormulaContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitFormula([NotNull] ExcelScriptParser.FormulaContext context);

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.expression"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterExpression([NotNull] ExcelScriptParser.ExpressionContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.expression"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitExpression([NotNull] ExcelScriptParser.ExpressionContext context);

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.primary"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterPrimary([NotNull] ExcelScriptParser.PrimaryContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.primary"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitPrimary([NotNull] ExcelScriptParser.PrimaryContext context);

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.numberLiteral"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterNumberLiteral([NotNull] ExcelScriptParser.NumberLiteralContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.numberLiteral"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitNumberLiteral([NotNull] ExcelScriptParser.NumberLiteralContext context);

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.booleanLiteral"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterBooleanLiteral([NotNull] ExcelScriptParser.BooleanLiteralContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.booleanLiteral"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitBooleanLiteral([NotNull] ExcelScriptParser.BooleanLiteralContext context);

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.arguments"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterArguments([NotNull] ExcelScriptParser.ArgumentsContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.arguments"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitArguments([NotNull] ExcelScriptParser.ArgumentsContext context);

	/// <summary>
	/// Enter a parse tree produced by <see cref="ExcelScriptParser.expressionList"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterExpressionList([NotNull] ExcelScriptParser.ExpressionListContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExcelScriptParser.expressionList"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitExpressionList([NotNull] ExcelScriptParser.ExpressionListContext context);
}
} // namespace BRASATEC.Analysis.ExcelScript.Core
