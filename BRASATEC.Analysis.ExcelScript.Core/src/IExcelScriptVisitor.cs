using System;
using System.Diagnostics.CodeAnalysis;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;

namespace BRASATEC.Analysis.ExcelScript.Core {

/// <summary>
/// This interface defines a complete generic visitor for a parse tree produced
/// by <see cref="ExcelScriptParser"/>.
/// </summary>
/// <typeparam name="Result">The return type of the visit operation.</typeparam>
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.4")]
[System.CLSCompliant(false)]
public interface IExcelScriptVisitor<Result> : IParseTreeVisitor<Result> {
	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.EqualCompareExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitEqualCompareExpression([NotNull] ExcelScriptParser.EqualCompareExpressionContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.FunctionCallExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitFunctionCallExpression([NotNull] ExcelScriptParser.FunctionCallExpressionContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.PrimaryExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitPrimaryExpression([NotNull] ExcelScriptParser.PrimaryExpressionContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.CompareExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitCompareExpression([NotNull] ExcelScriptParser.CompareExpressionContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.MulDivPowModExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitMulDivPowModExpression([NotNull] ExcelScriptParser.MulDivPowModExpressionContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.AddSubExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitAddSubExpression([NotNull] ExcelScriptParser.AddSubExpressionContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.UnarySignExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitUnarySignExpression([NotNull] ExcelScriptParser.UnarySignExpressionContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.ParenExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitParenExpression([NotNull] ExcelScriptParser.ParenExpressionContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.IdentifierExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitIdentifierExpression([NotNull] ExcelScriptParser.IdentifierExpressionContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.BooleanLiteralRuleContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitBooleanLiteralRule([NotNull] ExcelScriptParser.BooleanLiteralRuleContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.NumberLiteralRuleContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitNumberLiteralRule([NotNull] ExcelScriptParser.NumberLiteralRuleContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.SingleIdentifierContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitSingleIdentifier([NotNull] ExcelScriptParser.SingleIdentifierContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.SingleNumberLiteralContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitSingleNumberLiteral([NotNull] ExcelScriptParser.SingleNumberLiteralContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.MainExpressionContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitMainExpression([NotNull] ExcelScriptParser.MainExpressionContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.FormulaContext"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitFormula([NotNull] ExcelScriptParser.FormulaContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.expression"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitExpression([NotNull] ExcelScriptParser.ExpressionContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.primary"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitPrimary([NotNull] ExcelScriptParser.PrimaryContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.numberLiteral"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitNumberLiteral([NotNull] ExcelScriptParser.NumberLiteralContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.booleanLiteral"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitBooleanLiteral([NotNull] ExcelScriptParser.BooleanLiteralContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.arguments"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitArguments([NotNull] ExcelScriptParser.ArgumentsContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="ExcelScriptParser.expressionList"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitExpressionList([NotNull] ExcelScriptParser.ExpressionListContext context);
}
} // namespace BRASATEC.Analysis.ExcelScript.Core
