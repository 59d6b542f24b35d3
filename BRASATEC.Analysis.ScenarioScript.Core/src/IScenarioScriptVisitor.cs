using System;
using Antlr4.Runtime.Misc;
using DFA = Antlr4.Runtime.Dfa.DFA;
using ATN = Antlr4.Runtime.Atn.ATN;
using ATNDeserializer = Antlr4.Runtime.Atn.ATNDeserializer;
using Antlr4.Runtime.Atn;
using IToken = Antlr4.Runtime.IToken;
using Antlr4.Runtime.Sharpen;
using Antlr4.Runtime;
using Antlr4.Runtime.Tree;

namespace BRASATEC.Analysis.ScenarioScript.Core {
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using IToken = Antlr4.Runtime.IToken;

/// <summary>
/// This interface defines a complete generic visitor for a parse tree produced
/// by <see cref="ScenarioScriptParser"/>.
/// </summary>
/// <typeparam name="Result">The return type of the visit operation.</typeparam>
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.4")]
[System.CLSCompliant(false)]
public interface IScenarioScriptVisitor<Result> : IParseTreeVisitor<Result> {
	/// <summary>
	/// Visit a parse tree produced by the <c>simpleRangeExpression</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitSimpleRangeExpression([NotNull] ScenarioScriptParser.SimpleRangeExpressionContext context);
	/// <summary>
	/// Visit a parse tree produced by the <c>functionExpression</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitFunctionExpression([NotNull] ScenarioScriptParser.FunctionExpressionContext context);
	/// <summary>
	/// Visit a parse tree produced by the <c>simpleRangeExpressionInExpression</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitSimpleRangeExpressionInExpression([NotNull] ScenarioScriptParser.SimpleRangeExpressionInExpressionContext context);
	/// <summary>
	/// Visit a parse tree produced by the <c>levelValueExpression</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitLevelValueExpression([NotNull] ScenarioScriptParser.LevelValueExpressionContext context);
	/// <summary>
	/// Visit a parse tree produced by the <c>formulaExpression</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitFormulaExpression([NotNull] ScenarioScriptParser.FormulaExpressionContext context);
	/// <summary>
	/// Visit a parse tree produced by the <c>levelValueList</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitLevelValueList([NotNull] ScenarioScriptParser.LevelValueListContext context);
	/// <summary>
	/// Visit a parse tree produced by the <c>notAvailable</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitNotAvailable([NotNull] ScenarioScriptParser.NotAvailableContext context);
	/// <summary>
	/// Visit a parse tree produced by the <c>simpleRangeExpressionInSpec</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitSimpleRangeExpressionInSpec([NotNull] ScenarioScriptParser.SimpleRangeExpressionInSpecContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="ScenarioScriptParser.spec"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitSpec([NotNull] ScenarioScriptParser.SpecContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="ScenarioScriptParser.expressionlist"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitExpressionlist([NotNull] ScenarioScriptParser.ExpressionlistContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="ScenarioScriptParser.expression"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitExpression([NotNull] ScenarioScriptParser.ExpressionContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="ScenarioScriptParser.simplerangeexpression"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitSimplerangeexpression([NotNull] ScenarioScriptParser.SimplerangeexpressionContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="ScenarioScriptParser.numberliteral"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitNumberliteral([NotNull] ScenarioScriptParser.NumberliteralContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="ScenarioScriptParser.arguments"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitArguments([NotNull] ScenarioScriptParser.ArgumentsContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="ScenarioScriptParser.argumentlist"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitArgumentlist([NotNull] ScenarioScriptParser.ArgumentlistContext context);
}
} // namespace BRASATEC.Analysis.ScenarioScript.Core
