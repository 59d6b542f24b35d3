/*
 * Translates a CalvaVel parse tree into System.Linq.Expressions nodes that can later be compiled
 * and run. The builder logic decides whether numbers and booleans are plain or nullable, and
 * literals and comparison results are typed to match. Identifiers and function calls are handed to
 * the builder logic together with the shared parameter expression. Operators map onto Expression
 * factories, and string comparison and concatenation are built as calls to CompareTo and Concat.
 */
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using BRASATEC.Shared.CalvaVel.Abstractions;
using BRASATEC.Shared.CalvaVel.Core;
using System;
using System.Linq;
using System.Linq.Expressions;


namespace BRASATEC.Shared.CalvaVel.Evaluator;

public class ExpressionBuilderVisitor : CalvaVelParserBaseVisitor<Expression>
{
    private readonly IExpressionBuilderLogic _expressionBuilderLogic;
    private readonly ParameterExpression _parameter;
    private readonly Type _numberType;
    private readonly Type _booleanType;


    public ExpressionBuilderVisitor(IExpressionBuilderLogic expressionBuilderLogic, ParameterExpression parameter)
    {
        _expressionBuilderLogic = expressionBuilderLogic;
        // Fixed once per visitor; literals and comparison results use these types so both operands
        // of an operator agree, because factories such as Expression.Add throw when, say, a
        // double? operand meets a double.
        _numberType = _expressionBuilderLogic.NullableValueTypes ? typeof(double?) : typeof(double);
        _booleanType = _expressionBuilderLogic.NullableValueTypes ? typeof(bool?) : typeof(bool);
        _parameter = parameter;
    }


    /// <summary>
    /// The main rule only wraps the script, so the script's block is the overall result.
    /// </summary>
    public override Expression VisitMain([NotNull] CalvaVelParser.MainContext context)
    {
        return Visit(context.script());
    }


    public override Expression VisitScript([NotNull] CalvaVelParser.ScriptContext context)
    {
        // The statements become one block; empty statements give null and are left out.
        return Expression.Block(context.scriptStatement().Select(Visit).Where(e => e != null));
    }


    public override Expression VisitScriptStatement([NotNull] CalvaVelParser.ScriptStatementContext context)
    {
        if (context.ChildCount == 0)
            return null; // Keep null. We do not want to return a block expression here again. It would be interpreted as block in block. :(

        // Only the first child is visited; it holds the statement's content.
        return Visit(context.GetChild(0));
    }


    public override Expression VisitParenthesesExpression(CalvaVelParser.ParenthesesExpressionContext context)
    {
        // Parentheses add no node; the inner expression is returned as is.
        return Visit(context.expression());
    }


    public override Expression VisitUnaryOpExpression(CalvaVelParser.UnaryOpExpressionContext context)
    {
        var expression = Visit(context.expression());

        var op = TokenUtilities.ConvertToOperatorToken(context.GetChild(0).GetText());

        // NOT becomes Expression.Not, which is logical negation on a boolean operand; PLUS adds no
        // node and returns the operand expression unchanged.
        switch (op)
        {
            case Abstractions.OperatorToken.NOT:
                return Expression.Not(expression);
            case Abstractions.OperatorToken.MINUS:
                return Expression.Negate(expression);
            case Abstractions.OperatorToken.PLUS:
                return expression;
            default:
                throw new InvalidOperationException("Unsupported operator.");
        }
    }


    public override Expression VisitSixthLevelBinaryOpExpression(CalvaVelParser.SixthLevelBinaryOpExpressionContext context)
    {
        return BinaryOpLogic(context);
    }


    public override Expression VisitFifthLevelBinaryOpExpression(CalvaVelParser.FifthLevelBinaryOpExpressionContext context)
    {
        return BinaryOpLogic(context);
    }


    public override Expression VisitFourthLevelBinaryOpExpression(CalvaVelParser.FourthLevelBinaryOpExpressionContext context)
    {
        return BinaryOpLogic(context);
    }


    public override Expression VisitThirdLevelBinaryOpExpression(CalvaVelParser.ThirdLevelBinaryOpExpressionContext context)
    {
        return BinaryOpLogic(context);
    }


    public override Expression VisitSecondLevelBinaryOpExpression(CalvaVelParser.SecondLevelBinaryOpExpressionContext context)
    {
        return BinaryOpLogic(context);
    }


    public override Expression VisitFirstLevelBinaryOpExpression(CalvaVelParser.FirstLevelBinaryOpExpressionContext context)
    {
        return BinaryOpLogic(context);
    }


    public override Expression VisitZeroLevelBinaryOpExpression(CalvaVelParser.ZeroLevelBinaryOpExpressionContext context)
    {
        return BinaryOpLogic(context);
    }


    public override Expression VisitNumberLiteral(CalvaVelParser.NumberLiteralContext context)
    {
        var text = context.NumberToken().GetText();

        // Typed with _numberType, so in nullable mode the literal 2 becomes a double? constant and
        // can be combined with other double? operands.
        return Expression.Constant(TokenUtilities.ConvertNumberLiteral(text), _numberType);
    }


    public override Expression VisitBooleanLiteral(CalvaVelParser.BooleanLiteralContext context)
    {
        var text = context.BooleanToken().GetText();

        return Expression.Constant(TokenUtilities.ConvertBooleanLiteral(text), _booleanType);
    }


    public override Expression VisitStringLiteral(CalvaVelParser.StringLiteralContext context)
    {
        var text = TokenUtilities.ConvertStringLiteralToCSharpString(context.StringToken().GetText());

        // String constants are typed string in both modes, since string already allows null.
        return Expression.Constant(text);
    }


    public override Expression VisitIdentifier(CalvaVelParser.IdentifierContext context)
    {
        var name = context.Symbol().GetText();

        // How a variable is read is up to the builder logic. It receives the name, the type
        // annotated on the context and the shared lambda parameter.
        return _expressionBuilderLogic.IdentifierToExpressionTree(name, context.ValueType, _parameter);
    }


    public override Expression VisitFunctionCallExpression(CalvaVelParser.FunctionCallExpressionContext context)
    {
        var arguments = context.expression();

        // The name, each argument's annotated types and each argument's built expression are
        // passed in matching order, one entry per argument.
        return _expressionBuilderLogic.FunctionCallToExpressionTree(context.Symbol().GetText(), arguments.Select(a => a.Types).ToArray(), arguments.Select(Visit).ToArray());
    }


    private Expression BinaryOpLogic(IParseTree context)
    {
        // Both operand expressions are built before the switch, and leftChild is kept because
        // BuildStringCompareExpression reads its annotated type.
        var op = TokenUtilities.ConvertToOperatorToken(context.GetChild(1).GetText());
        var leftChild = context.GetChild(0);
        var rightChild = context.GetChild(2);

        var leftExpression = Visit(leftChild);
        var rightExpression = Visit(rightChild);

        switch (op)
        {
            case Abstractions.OperatorToken.POW:
                return Expression.Power(leftExpression, rightExpression);
            case Abstractions.OperatorToken.MUL:
                return Expression.Multiply(leftExpression, rightExpression);
            case Abstractions.OperatorToken.DIV:
                return Expression.Divide(leftExpression, rightExpression);
            case Abstractions.OperatorToken.MOD:
                return Expression.Modulo(leftExpression, rightExpression);
            case Abstractions.OperatorToken.PLUS:
                return Expression.Add(leftExpression, rightExpression);
            case Abstractions.OperatorToken.MINUS:
                return Expression.Subtract(leftExpression, rightExpression);
            case Abstractions.OperatorToken.CAT:
                return BuildConcatExpression(leftExpression, rightExpression);
            case Abstractions.OperatorToken.LT:
                // Each comparison first tries a string comparison and otherwise uses the operator
                // factory. The result is converted to _booleanType, so comparisons give bool? in
                // nullable mode, matching boolean literals.
                return Expression.Convert(BuildStringCompareExpression(-1, true) ?? Expression.LessThan(leftExpression, rightExpression), _booleanType);
            case Abstractions.OperatorToken.GT:
                return Expression.Convert(BuildStringCompareExpression(1, true) ?? Expression.GreaterThan(leftExpression, rightExpression), _booleanType);
            case Abstractions.OperatorToken.LE:
                return Expression.Convert(BuildStringCompareExpression(1, false) ?? Expression.LessThanOrEqual(leftExpression, rightExpression), _booleanType);
            case Abstractions.OperatorToken.GE:
                return Expression.Convert(BuildStringCompareExpression(-1, false) ?? Expression.GreaterThanOrEqual(leftExpression, rightExpression), _booleanType);
            case Abstractions.OperatorToken.NOT_EQUAL:
                return Expression.Convert(BuildStringCompareExpression(0, false) ?? Expression.NotEqual(leftExpression, rightExpression), _booleanType);
            case Abstractions.OperatorToken.EQUAL:
                return Expression.Convert(BuildStringCompareExpression(0, true) ?? Expression.Equal(leftExpression, rightExpression), _booleanType);
            case Abstractions.OperatorToken.AND:
                // AndAlso and OrElse short-circuit in the compiled code, unlike EvaluatorVisitor,
                // which evaluates both sides first.
                return Expression.Convert(Expression.AndAlso(leftExpression, rightExpression), _booleanType);
            case Abstractions.OperatorToken.OR:
                return Expression.Convert(Expression.OrElse(leftExpression, rightExpression), _booleanType);
            default:
                throw new InvalidOperationException("Unsupported operator.");
        }

        // Compare two strings
        Expression BuildStringCompareExpression(int compareValue, bool equal)
        {
            // We expect string arguments. Only the left can be enough to know.
            if (leftChild is CalvaVelParser.ExpressionContext eContext && eContext.ValueType == CalvaVelType.String)
            {
                // CompareTo(string) is found by reflection and compares by the current culture at
                // the time the compiled code runs.
                var compareToMethod = typeof(string).GetMethod(nameof(string.CompareTo), new[] { typeof(string) })
                                      ?? throw new NullReferenceException($"{nameof(string.CompareTo)} could not be found.");

                var compareToExpression = Expression.Call(leftExpression, compareToMethod, rightExpression);

                // The CompareTo result is tested against one fixed value. LT needs -1, GT needs 1,
                // LE means "not 1", GE means "not -1", EQUAL means 0 and NOT_EQUAL means "not 0".
                return equal ?
                    Expression.Equal(compareToExpression, Expression.Constant(compareValue)) :
                    Expression.NotEqual(compareToExpression, Expression.Constant(compareValue));
            }

            // Null makes the caller fall back through ?? to the ordinary operator factory.
            return null;
        }
    }


    private Expression BuildConcatExpression(Expression leftExpression, Expression rightExpression)
    {
        // The object, object overload lets any operand type be joined, and each operand is boxed
        // to object first.
        var concatMethod = typeof(string).GetMethod(nameof(string.Concat), new[] { typeof(object), typeof(object) })
                           ?? throw new NullReferenceException($"{nameof(string.Concat)} could not be found.");

        // Concat turns each boxed value into text, e.g. "n=" CAT 5 becomes "n=5".
        return Expression.Call(concatMethod, Expression.Convert(leftExpression, typeof(object)), Expression.Convert(rightExpression, typeof(object)));
    }
}
