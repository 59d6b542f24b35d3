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
using Antlr4.Runtime;
using IToken = Antlr4.Runtime.IToken;

/// <summary>
/// This class provides an empty implementation of <see cref="IScenarioScriptListener"/>,
/// which can be extended to create a listener which only needs to handle a subset
/// of the available methods.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.4")]
[System.CLSCompliant(false)]
public class ScenarioScriptBaseListener : IScenarioScriptListener
{
    /// <summary>
    /// Enter a parse tree produced by the <c>simpleRangeExpression</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterSimpleRangeExpression([NotNull] ScenarioScriptParser.SimpleRangeExpressionContext context) { }
    /// <summary>
    /// Exit a parse tree produced by the <c>simpleRangeExpression</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitSimpleRangeExpression([NotNull] ScenarioScriptParser.SimpleRangeExpressionContext context) { }
    /// <summary>
    /// Enter a parse tree produced by the <c>functionExpression</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterFunctionExpression([NotNull] ScenarioScriptParser.FunctionExpressionContext context) { }
    /// <summary>
    /// Exit a parse tree produced by the <c>functionExpression</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitFunctionExpression([NotNull] ScenarioScriptParser.FunctionExpressionContext context) { }
    /// <summary>
    /// Enter a parse tree produced by the <c>simpleRangeExpressionInExpression</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterSimpleRangeExpressionInExpression([NotNull] ScenarioScriptParser.SimpleRangeExpressionInExpressionContext context) { }
    /// <summary>
    /// Exit a parse tree produced by the <c>simpleRangeExpressionInExpression</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitSimpleRangeExpressionInExpression([NotNull] ScenarioScriptParser.SimpleRangeExpressionInExpressionContext context) { }
    /// <summary>
    /// Enter a parse tree produced by the <c>levelValueExpression</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterLevelValueExpression([NotNull] ScenarioScriptParser.LevelValueExpressionContext context) { }
    /// <summary>
    /// Exit a parse tree produced by the <c>levelValueExpression</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitLevelValueExpression([NotNull] ScenarioScriptParser.LevelValueExpressionContext context) { }
    /// <summary>
    /// Enter a parse tree produced by the <c>formulaExpression</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterFormulaExpression([NotNull] ScenarioScriptParser.FormulaExpressionContext context) { }
    /// <summary>
    /// Exit a parse tree produced by the <c>formulaExpression</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitFormulaExpression([NotNull] ScenarioScriptParser.FormulaExpressionContext context) { }
    /// <summary>
    /// Enter a parse tree produced by the <c>levelValueList</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterLevelValueList([NotNull] ScenarioScriptParser.LevelValueListContext context) { }
    /// <summary>
    /// Exit a parse tree produced by the <c>levelValueList</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitLevelValueList([NotNull] ScenarioScriptParser.LevelValueListContext context) { }
    /// <summary>
    /// Enter a parse tree produced by the <c>notAvailable</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterNotAvailable([NotNull] ScenarioScriptParser.NotAvailableContext context) { }
    /// <summary>
    /// Exit a parse tree produced by the <c>notAvailable</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitNotAvailable([NotNull] ScenarioScriptParser.NotAvailableContext context) { }
    /// <summary>
    /// Enter a parse tree produced by the <c>simpleRangeExpressionInSpec</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterSimpleRangeExpressionInSpec([NotNull] ScenarioScriptParser.SimpleRangeExpressionInSpecContext context) { }
    /// <summary>
    /// Exit a parse tree produced by the <c>simpleRangeExpressionInSpec</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitSimpleRangeExpressionInSpec([NotNull] ScenarioScriptParser.SimpleRangeExpressionInSpecContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="ScenarioScriptParser.spec"/>.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterSpec([NotNull] ScenarioScriptParser.SpecContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="ScenarioScriptParser.spec"/>.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitSpec([NotNull] ScenarioScriptParser.SpecContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="ScenarioScriptParser.expressionlist"/>.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterExpressionlist([NotNull] ScenarioScriptParser.ExpressionlistContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="ScenarioScriptParser.expressionlist"/>.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitExpressionlist([NotNull] ScenarioScriptParser.ExpressionlistContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="ScenarioScriptParser.expression"/>.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterExpression([NotNull] ScenarioScriptParser.ExpressionContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="ScenarioScriptParser.expression"/>.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitExpression([NotNull] ScenarioScriptParser.ExpressionContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="ScenarioScriptParser.simplerangeexpression"/>.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterSimplerangeexpression([NotNull] ScenarioScriptParser.SimplerangeexpressionContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="ScenarioScriptParser.simplerangeexpression"/>.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitSimplerangeexpression([NotNull] ScenarioScriptParser.SimplerangeexpressionContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="ScenarioScriptParser.numberliteral"/>.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterNumberliteral([NotNull] ScenarioScriptParser.NumberliteralContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="ScenarioScriptParser.numberliteral"/>.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitNumberliteral([NotNull] ScenarioScriptParser.NumberliteralContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="ScenarioScriptParser.arguments"/>.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterArguments([NotNull] ScenarioScriptParser.ArgumentsContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="ScenarioScriptParser.arguments"/>.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitArguments([NotNull] ScenarioScriptParser.ArgumentsContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="ScenarioScriptParser.argumentlist"/>.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterArgumentlist([NotNull] ScenarioScriptParser.ArgumentlistContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="ScenarioScriptParser.argumentlist"/>.
    /// <para>
    /// The default implementation does nothing.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitArgumentlist([NotNull] ScenarioScriptParser.ArgumentlistContext context) { }

    /// <inheritdoc/>
    /// <remarks>The default implementation does nothing.</remarks>
    public virtual void EnterEveryRule([NotNull] ParserRuleContext context) { }
    /// <inheritdoc/>
    /// <remarks>The default implementation does nothing.</remarks>
    public virtual void ExitEveryRule([NotNull] ParserRuleContext context) { }
    /// <inheritdoc/>
    /// <remarks>The default implementation does nothing.</remarks>
    public virtual void VisitTerminal([NotNull] ITerminalNode node) { }
    /// <inheritdoc/>
    /// <remarks>The default implementation does nothing.</remarks>
    public virtual void VisitErrorNode([NotNull] IErrorNode node) { }
}
} // namespace BRASATEC.Analysis.ScenarioScript.Core
