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
using IToken = Antlr4.Runtime.IToken;

/// <summary>
/// This class provides an empty implementation of <see cref="IScenarioScriptVisitor{Result}"/>,
/// which can be extended to create a visitor which only needs to handle a subset
/// of the available methods.
/// </summary>
/// <typeparam name="Result">The return type of the visit operation.</typeparam>
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.4")]
[System.CLSCompliant(false)]
public class ScenarioScriptBaseVisitor<Result> : AbstractParseTreeVisitor<Result>, IScenarioScriptVisitor<Result> {
    /// <summary>
    /// Visit a parse tree produced by the <c>simpleRangeExpression</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation returns the result of calling
    /// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    public virtual Result VisitSimpleRangeExpression([NotNull] ScenarioScriptParser.SimpleRangeExpressionContext context) {
        return VisitChildren(context);
    }

    /// <summary>
    /// Visit a parse tree produced by the <c>functionExpression</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation returns the result of calling
    /// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    public virtual Result VisitFunctionExpression([NotNull] ScenarioScriptParser.FunctionExpressionContext context) {
        return VisitChildren(context);
    }

    /// <summary>
    /// Visit a parse tree produced by the <c>simpleRangeExpressionInExpression</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation returns the result of calling
    /// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    public virtual Result VisitSimpleRangeExpressionInExpression([NotNull] ScenarioScriptParser.SimpleRangeExpressionInExpressionContext context) {
        return VisitChildren(context);
    }

    /// <summary>
    /// Visit a parse tree produced by the <c>levelValueExpression</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation returns the result of calling
    /// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    public virtual Result VisitLevelValueExpression([NotNull] ScenarioScriptParser.LevelValueExpressionContext context) {
        return VisitChildren(context);
    }

    /// <summary>
    /// Visit a parse tree produced by the <c>formulaExpression</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation returns the result of calling
    /// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    public virtual Result VisitFormulaExpression([NotNull] ScenarioScriptParser.FormulaExpressionContext context) {
        return VisitChildren(context);
    }

    /// <summary>
    /// Visit a parse tree produced by the <c>levelValueList</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation returns the result of calling
    /// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    public virtual Result VisitLevelValueList([NotNull] ScenarioScriptParser.LevelValueListContext context) {
        return VisitChildren(context);
    }

    /// <summary>
    /// Visit a parse tree produced by the <c>notAvailable</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation returns the result of calling
    /// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    public virtual Result VisitNotAvailable([NotNull] ScenarioScriptParser.NotAvailableContext context) {
        return VisitChildren(context);
    }

    /// <summary>
    /// Visit a parse tree produced by the <c>simpleRangeExpressionInSpec</c>
    /// labeled alternative.
    /// <para>
    /// The default implementation returns the result of calling
    /// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    public virtual Result VisitSimpleRangeExpressionInSpec([NotNull] ScenarioScriptParser.SimpleRangeExpressionInSpecContext context) {
        return VisitChildren(context);
    }

    /// <summary>
    /// Visit a parse tree produced by <see cref="ScenarioScriptParser.spec"/>.
    /// <para>
    /// The default implementation returns the result of calling
    /// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    public virtual Result VisitSpec([NotNull] ScenarioScriptParser.SpecContext context) {
        return VisitChildren(context);
    }

    /// <summary>
    /// Visit a parse tree produced by <see cref="ScenarioScriptParser.expressionlist"/>.
    /// <para>
    /// The default implementation returns the result of calling
    /// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    public virtual Result VisitExpressionlist([NotNull] ScenarioScriptParser.ExpressionlistContext context) {
        return VisitChildren(context);
    }

    /// <summary>
    /// Visit a parse tree produced by <see cref="ScenarioScriptParser.expression"/>.
    /// <para>
    /// The default implementation returns the result of calling
    /// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    public virtual Result VisitExpression([NotNull] ScenarioScriptParser.ExpressionContext context) {
        return VisitChildren(context);
    }

    /// <summary>
    /// Visit a parse tree produced by <see cref="ScenarioScriptParser.simplerangeexpression"/>.
    /// <para>
    /// The default implementation returns the result of calling
    /// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    public virtual Result VisitSimplerangeexpression([NotNull] ScenarioScriptParser.SimplerangeexpressionContext context) {
        return VisitChildren(context);
    }

    /// <summary>
    /// Visit a parse tree produced by <see cref="ScenarioScriptParser.numberliteral"/>.
    /// <para>
    /// The default implementation returns the result of calling
    /// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    public virtual Result VisitNumberliteral([NotNull] ScenarioScriptParser.NumberliteralContext context) {
        return VisitChildren(context);
    }

    /// <summary>
    /// Visit a parse tree produced by <see cref="ScenarioScriptParser.arguments"/>.
    /// <para>
    /// The default implementation returns the result of calling
    /// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    public virtual Result VisitArguments([NotNull] ScenarioScriptParser.ArgumentsContext context) {
        return VisitChildren(context);
    }

    /// <summary>
    /// Visit a parse tree produced by <see cref="ScenarioScriptParser.argumentlist"/>.
    /// <para>
    /// The default implementation returns the result of calling
    /// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
    /// </para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    public virtual Result VisitArgumentlist([NotNull] ScenarioScriptParser.ArgumentlistContext context) {
        return VisitChildren(context);
    }
}
} // namespace BRASATEC.Analysis.ScenarioScript.Core
