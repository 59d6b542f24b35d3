/*
 * Compiles a CalvaVel script into a LINQ BlockExpression instead of evaluating it. Build parses
 * and type-checks through the TypeChecker base, then collects identifier names with
 * IdentifierGathererListener. Last, it has ExpressionBuilderVisitor turn the tree into
 * expressions, using the supplied builder logic and parameter for identifiers and function calls.
 */
using BRASATEC.Shared.CalvaVel.Abstractions;
using BRASATEC.Shared.CalvaVel.Core;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;


namespace BRASATEC.Shared.CalvaVel.Evaluator;

public class ExpressionBuilder : TypeChecker
{
    private readonly IExpressionBuilderLogic _expressionBuilderLogic;
    private readonly ParameterExpression _parameterExpression;


    public ExpressionBuilder(IExpressionBuilderLogic expressionBuilderLogic, ParameterExpression parameterExpression, ISymbolTable symbolTable, ICalvaVelConfiguration configuration, CultureInfo? locale = null) :
        base(symbolTable, configuration, locale)
    {
        _expressionBuilderLogic = expressionBuilderLogic;
        _parameterExpression = parameterExpression;
    }


    /// <summary>
    /// Null until Build has run; each later Build replaces it with the names from that script.
    /// </summary>
    public ISet<string> IdentifierNames { get; private set; }


    public BlockExpression Build(string script)
    {
        var parseTree = Parse(script);

        // Type checking runs before the walker and the visitor, and the visitor reads the
        // ValueType and Types found on the tree's contexts.
        TypeCheck(parseTree);

        var parseTreeWalker = new Antlr4.Runtime.Tree.ParseTreeWalker();
        var identifierGathererListener = new IdentifierGathererListener();
        parseTreeWalker.Walk(identifierGathererListener, parseTree);
        IdentifierNames = identifierGathererListener.IdentifierNames;

        var expressionBuilderVisitor = new ExpressionBuilderVisitor(_expressionBuilderLogic, _parameterExpression);
        // The cast expects the root visit to produce a block, which VisitMain and VisitScript do.
        return (BlockExpression)expressionBuilderVisitor.Visit(parseTree);
    }
}
