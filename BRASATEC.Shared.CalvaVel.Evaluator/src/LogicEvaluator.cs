/*
 * Evaluates a CalvaVel expression script to true or false. The parser starts at the expression
 * rule, and both TypeCheck overloads reject any script whose result types do not include Boolean.
 * Evaluate parses, checks, then interprets the tree with EvaluatorVisitor over the variable table.
 */
using Antlr4.Runtime.Tree;
using BRASATEC.Shared.CalvaVel.Abstractions;
using BRASATEC.Shared.CalvaVel.Core;
using System;
using System.Globalization;


namespace BRASATEC.Shared.CalvaVel.Evaluator;

public class LogicEvaluator : TypeChecker, ILogicEvaluator
{
    private readonly SymbolValueTable _variables;


    public LogicEvaluator(SymbolValueTable variables, ICalvaVelConfiguration configuration, CultureInfo? locale = null) :
        base(variables.SymbolTable, configuration, locale)
    {
        _variables = variables;
    }


    public bool Evaluate(string script)
    {
        var parseTree = Parse(script);

        // Goes through the Boolean-enforcing override below, so the cast to BooleanValue
        // afterwards relies on that check.
        TypeCheck(parseTree);

        // Evaluate
        var result = (BooleanValue)new EvaluatorVisitor(_variables).Visit(parseTree);

        return result.Value;
    }


    public override ExpressionTypeCheckResult TypeCheck(string script)
    {
        var typeCheckResult = base.TypeCheck(script);

        // Accepted when Boolean is among the result types. Otherwise the message wraps the script
        // in braces, e.g. script x+1 gives "{x+1} is not a boolean...".
        if (!typeCheckResult.Types.Contains(CalvaVelType.Boolean))
            throw new TypeCheckException(string.Format(ScriptIsNotBooleanExceptionFormat, script));

        return typeCheckResult;
    }


    protected override ExpressionTypeCheckResult TypeCheck(IParseTree parseTree)
    {
        // The same rule as the public overload, applied to a tree that is already parsed; the
        // message uses the tree's text.
        var typeCheckResult = base.TypeCheck(parseTree);

        if (!typeCheckResult.Types.Contains(CalvaVelType.Boolean))
            throw new TypeCheckException(string.Format(ScriptIsNotBooleanExceptionFormat, parseTree.GetText()));

        return typeCheckResult;
    }


    protected override IParseTree ParserContext(CalvaVelParser parser)
    {
        // Scripts here are parsed as a single expression rather than a full script.
        return parser.expression();
    }


    /// <summary>
    /// Doubled braces are literal, so {{{0}}} puts braces around the inserted script.
    /// </summary>
    internal const string ScriptIsNotBooleanExceptionFormat = "{{{0}}} is not a boolean. Logical expressions must evaluate to true or false.";
}
