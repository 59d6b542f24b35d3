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
using Antlr4.Runtime.Tree;
using IToken = Antlr4.Runtime.IToken;

/// <summary>
/// This interface defines a complete listener for a parse tree produced by
/// <see cref="ScenarioScriptParser"/>.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.4")]
[System.CLSCompliant(false)]
public interface IScenarioScriptListener : IParseTreeListener {
	/// <summary>
	/// Enter a parse tree produced by the <c>simpleRangeExpression</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterSimpleRangeExpression([NotNull] ScenarioScriptParser.SimpleRangeExpressionContext context);
	/// <summary>
	/// Exit a parse tree produced by the <c>simpleRangeExpression</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitSimpleRangeExpression([NotNull] ScenarioScriptParser.SimpleRangeExpressionContext context);
	/// <summary>
	/// Enter a parse tree produced by the <c>functionExpression</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterFunctionExpression([NotNull] ScenarioScriptParser.FunctionExpressionContext context);
	/// <summary>
	/// Exit a parse tree produced by the <c>functionExpression</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitFunctionExpression([NotNull] ScenarioScriptParser.FunctionExpressionContext context);
	/// <summary>
	/// Enter a parse tree produced by the <c>simpleRangeExpressionInExpression</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterSimpleRangeExpressionInExpression([NotNull] ScenarioScriptParser.SimpleRangeExpressionInExpressionContext context);
	/// <summary>
	/// Exit a parse tree produced by the <c>simpleRangeExpressionInExpression</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitSimpleRangeExpressionInExpression([NotNull] ScenarioScriptParser.SimpleRangeExpressionInExpressionContext context);
	/// <summary>
	/// Enter a parse tree produced by the <c>levelValueExpression</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterLevelValueExpression([NotNull] ScenarioScriptParser.LevelValueExpressionContext context);
	/// <summary>
	/// Exit a parse tree produced by the <c>levelValueExpression</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitLevelValueExpression([NotNull] ScenarioScriptParser.LevelValueExpressionContext context);
	/// <summary>
	/// Enter a parse tree produced by the <c>formulaExpression</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterFormulaExpression([NotNull] ScenarioScriptParser.FormulaExpressionContext context);
	/// <summary>
	/// Exit a parse tree produced by the <c>formulaExpression</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitFormulaExpression([NotNull] ScenarioScriptParser.FormulaExpressionContext context);
	/// <summary>
	/// Enter a parse tree produced by the <c>levelValueList</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterLevelValueList([NotNull] ScenarioScriptParser.LevelValueListContext context);
	/// <summary>
	/// Exit a parse tree produced by the <c>levelValueList</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitLevelValueList([NotNull] ScenarioScriptParser.LevelValueListContext context);
	/// <summary>
	/// Enter a parse tree produced by the <c>notAvailable</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterNotAvailable([NotNull] ScenarioScriptParser.NotAvailableContext context);
	/// <summary>
	/// Exit a parse tree produced by the <c>notAvailable</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitNotAvailable([NotNull] ScenarioScriptParser.NotAvailableContext context);
	/// <summary>
	/// Enter a parse tree produced by the <c>simpleRangeExpressionInSpec</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterSimpleRangeExpressionInSpec([NotNull] ScenarioScriptParser.SimpleRangeExpressionInSpecContext context);
	/// <summary>
	/// Exit a parse tree produced by the <c>simpleRangeExpressionInSpec</c>
	/// labeled alternative.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitSimpleRangeExpressionInSpec([NotNull] ScenarioScriptParser.SimpleRangeExpressionInSpecContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="ScenarioScriptParser.spec"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterSpec([NotNull] ScenarioScriptParser.SpecContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ScenarioScriptParser.spec"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitSpec([NotNull] ScenarioScriptParser.SpecContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="ScenarioScriptParser.expressionlist"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterExpressionlist([NotNull] ScenarioScriptParser.ExpressionlistContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ScenarioScriptParser.expressionlist"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitExpressionlist([NotNull] ScenarioScriptParser.ExpressionlistContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="ScenarioScriptParser.expression"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterExpression([NotNull] ScenarioScriptParser.ExpressionContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ScenarioScriptParser.expression"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitExpression([NotNull] ScenarioScriptParser.ExpressionContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="ScenarioScriptParser.simplerangeexpression"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterSimplerangeexpression([NotNull] ScenarioScriptParser.SimplerangeexpressionContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ScenarioScriptParser.simplerangeexpression"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitSimplerangeexpression([NotNull] ScenarioScriptParser.SimplerangeexpressionContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="ScenarioScriptParser.numberliteral"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterNumberliteral([NotNull] ScenarioScriptParser.NumberliteralContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ScenarioScriptParser.numberliteral"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitNumberliteral([NotNull] ScenarioScriptParser.NumberliteralContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="ScenarioScriptParser.arguments"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterArguments([NotNull] ScenarioScriptParser.ArgumentsContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ScenarioScriptParser.arguments"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitArguments([NotNull] ScenarioScriptParser.ArgumentsContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="ScenarioScriptParser.argumentlist"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterArgumentlist([NotNull] ScenarioScriptParser.ArgumentlistContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="ScenarioScriptParser.argumentlist"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitArgumentlist([NotNull] ScenarioScriptParser.ArgumentlistContext context);
}
} // namespace BRASATEC.Analysis.ScenarioScript.Core
