/*
 * Interprets a parsed CalvaVel expression directly and returns a value object for each node.
 * Literals become new NumberValue, StringValue or BooleanValue objects, and identifiers are read
 * from the SymbolValueTable given to the constructor. Binary nodes at all seven precedence levels
 * go through BinaryOpLogic. It evaluates both operands, then picks a helper by the left operand's
 * runtime type. Each helper returns a fresh value object, or throws NotSupportedException for an
 * operator its type does not handle.
 */
using BRASATEC.Shared.CalvaVel.Core;
using System;

namespace BRASATEC.Shared.CalvaVel.Evaluator;

public class EvaluatorVisitor : CalvaVelParserBaseVisitor<ICalvaVelValue>
{
    /// <summary>
    /// Source of identifier values; VisitIdentifier reads it and nothing here writes to it.
    /// </summary>
    private readonly SymbolValueTable _variables;


    public EvaluatorVisitor(SymbolValueTable variables)
    {
        _variables = variables;
    }


    /// <summary>
    /// Parentheses only shape the tree, so the value is simply that of the inner expression.
    /// </summary>
    public override ICalvaVelValue VisitParenthesesExpression(CalvaVelParser.ParenthesesExpressionContext context)
    {
        return Visit(context.expression());
    }


    public override ICalvaVelValue VisitUnaryOpExpression(CalvaVelParser.UnaryOpExpressionContext context)
    {
        // The operator text is upper-cased before conversion, so the token's case does not matter;
        // the boolean branch never looks at it.
        var op = context.GetChild(0).GetText().ToUpper();

        // The operand is evaluated first; a StringValue operand falls through to the last branch
        // and throws NotSupportedException.
        var expressionValue = Visit(context.expression());

        // Any unary operator on a boolean is taken as negation; the result is a new value object,
        // so a variable's stored value stays as it was.
        if (expressionValue is BooleanValue booleanValue)
        {
            return new BooleanValue { Value = !booleanValue.Value };
        }
        else if (expressionValue is NumberValue numberValue)
        {
            // For numbers only MINUS changes the value, e.g. operand 3 gives a new NumberValue of
            // -3; any other unary operator returns the operand object itself, not a copy.
            if (TokenUtilities.ConvertToOperatorToken(op) == Abstractions.OperatorToken.MINUS)
                return new NumberValue { Value = -numberValue.Value };
            return numberValue;
        }
        else
            throw new NotSupportedException($"Support more value types of {nameof(ICalvaVelValue)}.");
    }


    /// <summary>
    /// Precedence is already fixed by how the tree is nested, so every level evaluates the same
    /// way.
    /// </summary>
    public override ICalvaVelValue VisitSixthLevelBinaryOpExpression(CalvaVelParser.SixthLevelBinaryOpExpressionContext context)
    {
        return BinaryOpLogic(context);
    }


    public override ICalvaVelValue VisitFifthLevelBinaryOpExpression(CalvaVelParser.FifthLevelBinaryOpExpressionContext context)
    {
        return BinaryOpLogic(context);
    }


    public override ICalvaVelValue VisitFourthLevelBinaryOpExpression(CalvaVelParser.FourthLevelBinaryOpExpressionContext context)
    {
        return BinaryOpLogic(context);
    }


    public override ICalvaVelValue VisitThirdLevelBinaryOpExpression(CalvaVelParser.ThirdLevelBinaryOpExpressionContext context)
    {
        return BinaryOpLogic(context);
    }


    public override ICalvaVelValue VisitSecondLevelBinaryOpExpression(CalvaVelParser.SecondLevelBinaryOpExpressionContext context)
    {
        return BinaryOpLogic(context);
    }


    public override ICalvaVelValue VisitFirstLevelBinaryOpExpression(CalvaVelParser.FirstLevelBinaryOpExpressionContext context)
    {
        return BinaryOpLogic(context);
    }


    public override ICalvaVelValue VisitZeroLevelBinaryOpExpression(CalvaVelParser.ZeroLevelBinaryOpExpressionContext context)
    {
        return BinaryOpLogic(context);
    }


    public override ICalvaVelValue VisitNumberLiteral(CalvaVelParser.NumberLiteralContext context)
    {
        var text = context.NumberToken().GetText();
        // The token text is converted to the double stored in a new NumberValue, so each literal
        // gets its own object.
        return new NumberValue { Value = TokenUtilities.ConvertNumberLiteral(text) };
    }


    public override ICalvaVelValue VisitStringLiteral(CalvaVelParser.StringLiteralContext context)
    {
        // The raw token text is turned into a plain C# string before it is wrapped.
        var text = TokenUtilities.ConvertStringLiteralToCSharpString(context.StringToken().GetText());
        return new StringValue { Value = text };
    }


    public override ICalvaVelValue VisitBooleanLiteral(CalvaVelParser.BooleanLiteralContext context)
    {
        var text = context.BooleanToken().GetText();
        return new BooleanValue { Value = TokenUtilities.ConvertBooleanLiteral(text) };
    }


    public override ICalvaVelValue VisitIdentifier(CalvaVelParser.IdentifierContext context)
    {
        var identifierName = context.Symbol().GetText();

        // The symbol text is used as the key exactly as written; what an unknown name yields
        // depends on SymbolValueTable's indexer.
        return _variables[identifierName];
    }


    /// <summary>
    /// A binary node is read as three children: left operand, operator token, right operand. Both
    /// operands are always evaluated, left first, before the operator is applied. As a result AND
    /// and OR never skip their right side.
    /// </summary>
    private ICalvaVelValue BinaryOpLogic(Antlr4.Runtime.Tree.IParseTree context)
    {
        var op = TokenUtilities.ConvertToOperatorToken(context.GetChild(1).GetText());
        var leftExpressionValue = Visit(context.GetChild(0));
        var rightExpressionValue = Visit(context.GetChild(2));

        // Dispatch uses the left value only. The right value is cast to the same class, which
        // throws InvalidCastException when the types differ, e.g. a number compared with a string.
        // LogicEvaluator type-checks the tree before it calls this visitor.
        switch (leftExpressionValue)
        {
            case NumberValue l:
                return BinaryNumberOpLogic(l, (NumberValue)rightExpressionValue, op);
            case StringValue l:
                return BinaryStringOpLogic(l, (StringValue)rightExpressionValue, op);
            case BooleanValue l:
                return BinaryBooleanOpLogic(l, (BooleanValue)rightExpressionValue, op);
            default:
                throw new NotSupportedException("Add more value types to ICalvaVelValue.");
        }
    }


    /// <summary>
    /// Plain double arithmetic: dividing by zero gives infinity or NaN rather than an exception.
    /// MOD keeps the dividend's sign, e.g. -7 MOD 3 gives -1, and POW uses Math.Pow, e.g. 2 POW 10
    /// gives 1024. Comparisons return BooleanValue, while CAT, AND and OR reach the default branch
    /// and throw.
    /// </summary>
    private ICalvaVelValue BinaryNumberOpLogic(NumberValue leftNumber, NumberValue rightNumber,
                                                     Abstractions.OperatorToken binaryOperator)
    {
        switch (binaryOperator)
        {
            case Abstractions.OperatorToken.MINUS:
                return new NumberValue { Value = leftNumber.Value - rightNumber.Value };
            case Abstractions.OperatorToken.PLUS:
                return new NumberValue { Value = leftNumber.Value + rightNumber.Value };
            case Abstractions.OperatorToken.POW:
                return new NumberValue { Value = Math.Pow(leftNumber.Value, rightNumber.Value) };
            case Abstractions.OperatorToken.MUL:
                return new NumberValue { Value = leftNumber.Value * rightNumber.Value };
            case Abstractions.OperatorToken.DIV:
                return new NumberValue { Value = leftNumber.Value / rightNumber.Value };
            case Abstractions.OperatorToken.MOD:
                return new NumberValue { Value = leftNumber.Value % rightNumber.Value };
            case Abstractions.OperatorToken.LT:
                return new BooleanValue { Value = leftNumber.Value < rightNumber.Value };
            case Abstractions.OperatorToken.GT:
                return new BooleanValue { Value = leftNumber.Value > rightNumber.Value };
            case Abstractions.OperatorToken.LE:
                return new BooleanValue { Value = leftNumber.Value <= rightNumber.Value };
            case Abstractions.OperatorToken.GE:
                return new BooleanValue { Value = leftNumber.Value >= rightNumber.Value };
            case Abstractions.OperatorToken.EQUAL:
                return new BooleanValue { Value = leftNumber.Value == rightNumber.Value };
            case Abstractions.OperatorToken.NOT_EQUAL:
                return new BooleanValue { Value = leftNumber.Value != rightNumber.Value };
            default:
                throw new NotSupportedException("Add more operators to OperatorToken.");
        }
    }


    /// <summary>
    /// Ordering and equality use string.Compare, which compares by the current culture, so EQUAL
    /// follows that comparison rather than ordinal character equality. Only CAT builds a string;
    /// arithmetic operators throw.
    /// </summary>
    private ICalvaVelValue BinaryStringOpLogic(StringValue leftString, StringValue rightString,
                                                     Abstractions.OperatorToken binaryOperator)
    {
        switch (binaryOperator)
        {
            case Abstractions.OperatorToken.CAT:
                return new StringValue { Value = leftString.Value + rightString.Value };
            case Abstractions.OperatorToken.LT:
                return new BooleanValue { Value = string.Compare(leftString.Value, rightString.Value) < 0 };
            case Abstractions.OperatorToken.GT:
                return new BooleanValue { Value = string.Compare(leftString.Value, rightString.Value) > 0 };
            case Abstractions.OperatorToken.LE:
                return new BooleanValue { Value = string.Compare(leftString.Value, rightString.Value) <= 0 };
            case Abstractions.OperatorToken.GE:
                return new BooleanValue { Value = string.Compare(leftString.Value, rightString.Value) >= 0 };
            case Abstractions.OperatorToken.EQUAL:
                return new BooleanValue { Value = string.Compare(leftString.Value, rightString.Value) == 0 };
            case Abstractions.OperatorToken.NOT_EQUAL:
                return new BooleanValue { Value = string.Compare(leftString.Value, rightString.Value) != 0 };
            default:
                throw new NotSupportedException("Add more operators to OperatorToken.");
        }
    }


    /// <summary>
    /// Booleans support AND, OR, EQUAL and NOT_EQUAL only; ordering operators such as LT throw
    /// NotSupportedException.
    /// </summary>
    private ICalvaVelValue BinaryBooleanOpLogic(BooleanValue leftBoolean, BooleanValue rightBoolean,
                                                      Abstractions.OperatorToken binaryOperator)
    {
        switch (binaryOperator)
        {
            case Abstractions.OperatorToken.AND:
                return new BooleanValue { Value = leftBoolean.Value && rightBoolean.Value };
            case Abstractions.OperatorToken.OR:
                return new BooleanValue { Value = leftBoolean.Value || rightBoolean.Value };
            case Abstractions.OperatorToken.EQUAL:
                return new BooleanValue { Value = leftBoolean.Value == rightBoolean.Value };
            case Abstractions.OperatorToken.NOT_EQUAL:
                return new BooleanValue { Value = leftBoolean.Value != rightBoolean.Value };
            default:
                throw new NotSupportedException("Add more operators to OperatorToken.");
        }
    }
}
