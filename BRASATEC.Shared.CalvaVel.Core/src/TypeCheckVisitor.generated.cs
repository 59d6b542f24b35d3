/*
 * Type-checks a parsed CalvaVel tree by walking it with an ANTLR visitor, where each node yields
 * the set of types it may have. Each node's set is also recorded on the parse node through
 * SetTypes. Literals give fixed types, while identifiers and function calls are resolved through
 * the injected symbol table. Operators and conditions check their operands' sets for a required
 * type or a shared type, and narrow the operands' recorded types to match. Scripts, blocks and
 * statements take the type of their last or only child, and if/else chains intersect their
 * branches. Type errors are thrown as TypeCheckException tied to the node where they are found.
 */
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr4.Runtime.Tree;
using BRASATEC.Shared.CalvaVel.Abstractions;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Shared.CalvaVel.Core
{
  /// <summary>
  /// Visitor whose result for each node is an ExpressionTypeCheckResult; a result may hold several
  /// possible types, and most checks only ask whether a required type is among them.
  /// </summary>
  public class TypeCheckVisitor : CalvaVelParserBaseVisitor<ExpressionTypeCheckResult>
  {
    /// <summary>
    /// Used for variable and function lookups; TypeCheckExceptions raised during those lookups are
    /// rethrown against the current identifier or call node.
    /// </summary>
    private readonly ISymbolTable _symbolTable;
    /// <summary>
    /// When false, an identifier whose SplitSymbol gives more than one part is read as a base name
    /// plus loop indexes; when true, the whole symbol text is looked up as one name.
    /// </summary>
    private readonly bool _enableExpandedVariables;

    public TypeCheckVisitor(ISymbolTable symbolTable,bool enableExpandedVariables)
    {
      _symbolTable = symbolTable;
      _enableExpandedVariables = enableExpandedVariables;
    }

    public override ExpressionTypeCheckResult VisitMain([NotNull] CalvaVelParser.MainContext context)
    {
      return Visit(context.script());
    }

    public override ExpressionTypeCheckResult VisitScript([NotNull] CalvaVelParser.ScriptContext context)
    {
      // Childless statements are filtered out so an empty statement cannot become the last result;
      // for statements typed String, Void, Decimal the script's type is Decimal.
      ExpressionTypeCheckResult[] returnTypes = context.scriptStatement()
        .Where(s => s.ChildCount > 0)
        .Select(Visit)
        .ToArray();

      // A script with no non-empty statements has nothing to yield and is Void.
      if (returnTypes.Length == 0)
      {
        return new ExpressionTypeCheckResult(CalvaVelType.Void);
      }

      return returnTypes[returnTypes.Length - 1];
    }

    public override ExpressionTypeCheckResult VisitScriptStatement([NotNull] CalvaVelParser.ScriptStatementContext context)
    {
      return StatementLogic(context);
    }

    public override ExpressionTypeCheckResult VisitNumberLiteral([NotNull] CalvaVelParser.NumberLiteralContext context)
    {
      string number = context.GetText();
      double x;
      // The parsed double is used only as a validity check: text that fails to parse or parses to
      // infinity is rejected, and any accepted number is typed Decimal.
      if (double.TryParse(number, out x) && !double.IsInfinity(x))
      {
        var result = new ExpressionTypeCheckResult(CalvaVelType.Decimal);
        // The type is both stored on the parse node and returned, as every literal visitor here
        // does.
        context.SetTypes(result.Types);
        return result;
      }
      throw new TypeCheckException(string.Format("'{0}' is not a valid {1}.", number, "Number"), context);
    }

    public override ExpressionTypeCheckResult VisitStringLiteral([NotNull] CalvaVelParser.StringLiteralContext context)
    {
      var result = new ExpressionTypeCheckResult(CalvaVelType.String);
      context.SetTypes(result.Types);
      return result;
    }

    public override ExpressionTypeCheckResult VisitBooleanLiteral([NotNull] CalvaVelParser.BooleanLiteralContext context)
    {
      var result = new ExpressionTypeCheckResult(CalvaVelType.Boolean);
      context.SetTypes(result.Types);
      return result;
    }

    public override ExpressionTypeCheckResult VisitParenthesesExpression([NotNull] CalvaVelParser.ParenthesesExpressionContext context)
    {
      var result = Visit(context.expression());
      context.SetTypes(result.Types);
      return result;
    }

    public override ExpressionTypeCheckResult VisitUnaryOpExpression([NotNull] CalvaVelParser.UnaryOpExpressionContext context)
    {
      // The operator text is upper-cased before classification, so matching in TokenUtilities is
      // independent of the operator's case.
      string token = context.GetChild(0).GetText().ToUpper();
      var expressionContext = context.expression();
      string expressionText = expressionContext.GetText();
      // The operand is visited first, so errors inside it are reported before any error about the
      // operator.
      var expressionResult = Visit(expressionContext);

      ExpressionTypeCheckResult result;
      if (TokenUtilities.IsUnaryNumberOperator(token))
      {
        // Contains passes if Decimal is one of several possible operand types; the result is
        // narrowed to Decimal alone.
        if (expressionResult.Contains(CalvaVelType.Decimal))
        {
          result = new ExpressionTypeCheckResult(CalvaVelType.Decimal);
        }
        else
        {
          throw new TypeCheckException(string.Format("'{0}' can't be used with '{1}' because it is not a {2}.", token, expressionText, "Number"), context);
        }
      }
      else if (TokenUtilities.IsUnaryBooleanOperator(token))
      {
        if (expressionResult.Contains(CalvaVelType.Boolean))
        {
          result = new ExpressionTypeCheckResult(CalvaVelType.Boolean);
        }
        else
        {
          throw new TypeCheckException(string.Format("'{0}' can't be used with '{1}' because it is not a {2}.", token, expressionText, "Boolean"), context);
        }
      }
      else
      {
        // An operator outside both categories raises ArgumentException rather than
        // TypeCheckException, so it does not go through the type-error path with a node position.
        throw new ArgumentException("Could not handle unary operator context.");
      }

      context.SetTypes(result.Types);
      return result;
    }

    /// <summary>
    /// Every precedence level delegates to BinaryOpLogic; the levels differ only in how the
    /// operator text is read, either from a named token or from child 1, the token between the two
    /// operands.
    /// </summary>
    public override ExpressionTypeCheckResult VisitSixthLevelBinaryOpExpression([NotNull] CalvaVelParser.SixthLevelBinaryOpExpressionContext context)
    {
      return BinaryOpLogic(context.SixthLevelBinaryOperator().GetText(), context.expression(), context);
    }

    public override ExpressionTypeCheckResult VisitFifthLevelBinaryOpExpression([NotNull] CalvaVelParser.FifthLevelBinaryOpExpressionContext context)
    {
      return BinaryOpLogic(context.FifthLevelBinaryOperator().GetText(), context.expression(), context);
    }

    public override ExpressionTypeCheckResult VisitFourthLevelBinaryOpExpression([NotNull] CalvaVelParser.FourthLevelBinaryOpExpressionContext context)
    {
      return BinaryOpLogic(context.GetChild(1).GetText(), context.expression(), context);
    }

    public override ExpressionTypeCheckResult VisitThirdLevelBinaryOpExpression([NotNull] CalvaVelParser.ThirdLevelBinaryOpExpressionContext context)
    {
      return BinaryOpLogic(context.ThirdLevelBinaryOperator().GetText(), context.expression(), context);
    }

    public override ExpressionTypeCheckResult VisitSecondLevelBinaryOpExpression([NotNull] CalvaVelParser.SecondLevelBinaryOpExpressionContext context)
    {
      return BinaryOpLogic(context.GetChild(1).GetText(), context.expression(), context);
    }

    public override ExpressionTypeCheckResult VisitFirstLevelBinaryOpExpression([NotNull] CalvaVelParser.FirstLevelBinaryOpExpressionContext context)
    {
      return BinaryOpLogic(context.FirstLevelBinaryOperator().GetText(), context.expression(), context);
    }

    public override ExpressionTypeCheckResult VisitZeroLevelBinaryOpExpression([NotNull] CalvaVelParser.ZeroLevelBinaryOpExpressionContext context)
    {
      return BinaryOpLogic(context.ZeroLevelBinaryOperator().GetText(), context.expression(), context);
    }

    public override ExpressionTypeCheckResult VisitIdentifier([NotNull] CalvaVelParser.IdentifierContext context)
    {
      try
      {
        string symbol = context.Symbol().GetText();
        VariableDeclaration vd;
        var symbolParts = TokenUtilities.SplitSymbol(symbol);
        // With expansion off, a multi-part symbol must name a loop variable: the first part is
        // looked up and the remaining parts become indexes, e.g. three parts give a base name and
        // two indexes.
        if (!_enableExpandedVariables && symbolParts.Length > 1)
        {
          vd = _symbolTable.TypeCheckVariableSymbol(symbolParts[0]);
          var loopVariableDeclaration = vd as LoopVariableDeclaration;
          if (loopVariableDeclaration != null)
          {
            var variableIndexes = new List<int>();

            foreach (var symbolPart in symbolParts.Skip(1))
            {
              int newIndex;
              // Each trailing part must parse as an int; a part that does not parse is rejected as
              // a TypeCheckException.
              if (int.TryParse(symbolPart, out newIndex))
              {
                variableIndexes.Add(newIndex);
              }
              else
              {
                throw new TypeCheckException("Loop index is too large.", context);
              }
            }
            // Checks both the number of indexes against the loop depth and each index against its
            // loop's maximum.
            CheckVariableIndexes(variableIndexes, loopVariableDeclaration, context);
          }
          else
          {
            throw new TypeCheckException("Non-Loop Variables cannot be indexed.", context);
          }
        }
        else
        {
          vd = _symbolTable.TypeCheckVariableSymbol(symbol);
        }
        context.SetTypes(vd.Types);
        return new ExpressionTypeCheckResult(vd.Types);
      }
      catch (TypeCheckException e)
      {
        throw new TypeCheckException(e.Message, context);
      }
    }

    public override ExpressionTypeCheckResult VisitFunctionCallExpression([NotNull] CalvaVelParser.FunctionCallExpressionContext context)
    {
      string function = context.Symbol().GetText();
      // Each Expression within the function call expression can be any type.
      var parameterResults = context.expression().Select(Visit).ToArray();

      ExpressionTypeCheckResult returnResult;
      try
      {
        // The symbol table decides the call's return type from the function name and the argument
        // results.
        returnResult = _symbolTable.TypeCheckFunctionSymbol(function, parameterResults);
      }
      catch (TypeCheckException e)
      {
        throw new TypeCheckException(e.Message, context);
      }

      context.SetTypes(returnResult.Types);
      return returnResult;
    }

    public override ExpressionTypeCheckResult VisitTernaryExpression([NotNull] CalvaVelParser.TernaryExpressionContext context)
    {
      var expressions = context.expression();
      var booleanExpressionContext = expressions[0];
      var trueExpressionContext = expressions[1];
      // All two or three expressions are visited up front, so errors in either branch are reported
      // even if the condition is invalid.
      var resultsList = expressions.Select(Visit).ToArray();
      var booleanResult = resultsList[0];
      var trueExpressionResult = resultsList[1];

      if (!booleanResult.Contains(CalvaVelType.Boolean))
      {
        throw new TypeCheckException(string.Format("{0} is not a {1}. {2} expected a {1}.", booleanExpressionContext.GetText(), "Boolean", "If Function"), context);
      }

      if (expressions.Length == 3)
      {
        var falseExpressionContext = expressions[2];
        var falseExpressionResult = resultsList[2];

        // The result is the intersection of both branches, e.g. true {String, Decimal} and false
        // {Decimal} give {Decimal}; an empty intersection is an error.
        var sharedTypes = GetSharedTypes(trueExpressionResult, falseExpressionResult);
        if (sharedTypes.Count == 0)
        {
          throw new TypeCheckException(string.Format("{0} and {1} are not the same type. The {2} expects the true expression's type to match the false expression's type.", trueExpressionContext.GetText(), falseExpressionContext.GetText(), "If Function"), context);
        }

        context.SetTypes(sharedTypes);
        return new ExpressionTypeCheckResult(sharedTypes);
      }

      // If the expression is missing the false expression, don't check the true expression's type and just allow it.
      context.SetTypes(trueExpressionResult.Types);
      return trueExpressionResult;
    }

    public override ExpressionTypeCheckResult VisitUnverifiedBlock([NotNull] CalvaVelParser.UnverifiedBlockContext context)
    {
      // The block's contents are not visited, so nothing inside it is checked.
      return new ExpressionTypeCheckResult(CalvaVelType.Unverified);
    }

    public override ExpressionTypeCheckResult VisitHtmlBlock([NotNull] CalvaVelParser.HtmlBlockContext context)
    {
      // Nested scripts are visited for their checks and side effects on node types, but their
      // results are discarded and the block is Void.
      foreach (var script in context.script())
      {
        Visit(script);
      }
      return new ExpressionTypeCheckResult(CalvaVelType.Void);
    }

    public override ExpressionTypeCheckResult VisitBranch([NotNull] CalvaVelParser.BranchContext context)
    {
      // Starts from the if branch's types and intersects each later branch, e.g. if {String,
      // Decimal}, else-if {Decimal} and else {Decimal, Boolean} give {Decimal}.
      var potentialReturnTypes = new HashSet<CalvaVelType>(Visit(context.ifBranch()).Types);

      foreach (var branch in context.elseIfBranch())
      {
        potentialReturnTypes.IntersectWith(Visit(branch).Types);
      }

      CalvaVelParser.ElseBranchContext elseBranch = context.elseBranch();
      // Else-if branches have already been visited and checked before the missing else forces a
      // Void result.
      if (elseBranch != null)
      {
        potentialReturnTypes.IntersectWith(Visit(elseBranch).Types);
      }
      else
      {
        // If there's no else, then this might not return, meaning it's void.
        return new ExpressionTypeCheckResult(CalvaVelType.Void);
      }

      // Branches with no type in common make the chain Void instead of raising an error.
      if (potentialReturnTypes.Count > 0)
      {
        return new ExpressionTypeCheckResult(potentialReturnTypes);
      }

      return new ExpressionTypeCheckResult(CalvaVelType.Void);
    }

    public override ExpressionTypeCheckResult VisitIfBranch([NotNull] CalvaVelParser.IfBranchContext context)
    {
      return ConditionalBranchLogic(context.block(), context.expression(), context, "If Branch");
    }

    public override ExpressionTypeCheckResult VisitElseIfBranch([NotNull] CalvaVelParser.ElseIfBranchContext context)
    {
      return ConditionalBranchLogic(context.block(), context.expression(), context, "Else If Branch");
    }

    public override ExpressionTypeCheckResult VisitElseBranch([NotNull] CalvaVelParser.ElseBranchContext context)
    {
      var blockContext = context.block();
      return Visit(blockContext);
    }

    public override ExpressionTypeCheckResult VisitBlock([NotNull] CalvaVelParser.BlockContext context)
    {
      var statements = context.blockStatement();

      // Visit everything except for the last statement.
      foreach (var statement in statements.Take(statements.Length - 1))
      {
        Visit(statement);
      }

      // Return the type of the last statement.
      return Visit(statements.Last());
    }

    public override ExpressionTypeCheckResult VisitBlockStatement([NotNull] CalvaVelParser.BlockStatementContext context)
    {
      return StatementLogic(context);
    }

    /// <summary>
    /// Depth must match the loop depth exactly, except that a Date-typed loop variable also accepts
    /// a shallower reference; each index must not exceed the matching MaxDotNotation entry, e.g.
    /// maxima [3, 5] and indexes [2, 6] fail because 6 &gt; 5, while a Date variable with maxima
    /// [3, 5] accepts [2].
    /// </summary>
    private static void CheckVariableIndexes(List<int> variableIndexes, LoopVariableDeclaration loopVariableDeclaration, IParseTree context)
    {
      if (loopVariableDeclaration.MaxDotNotation.Count == variableIndexes.Count ||
          (loopVariableDeclaration.MaxDotNotation.Count >= variableIndexes.Count && loopVariableDeclaration.Types.Contains(CalvaVelType.Date)))
      {
        for (var i = 0; i < variableIndexes.Count; i++)
        {
          if (variableIndexes[i] > loopVariableDeclaration.MaxDotNotation[i])
          {
            throw new TypeCheckException(string.Format("Loop index '{0}' is greater than the number of iterations in the loop ({1}).", variableIndexes[i], loopVariableDeclaration.MaxDotNotation[i]), context);
          }
        }
      }
      else
      {
        // Builds the expected-format hint, e.g. name q with depth 2 gives q.[number].[number].
        var rightSideOfExpansionEx = string.Join(".", Enumerable.Repeat("[number]", loopVariableDeclaration.MaxDotNotation.Count));
        var expectedExpansionEx = loopVariableDeclaration.Name + "." + rightSideOfExpansionEx;
        throw new TypeCheckException(string.Format("The question '{0}' is {1} loops deep. Your reference to it is {2} deep ('{3}'). Format the reference like this: {4}", loopVariableDeclaration.Name, loopVariableDeclaration.MaxDotNotation.Count, variableIndexes.Count, context.GetText(), expectedExpansionEx), context);
      }
    }

    private ExpressionTypeCheckResult BinaryOpLogic(string binaryOpText, CalvaVelParser.ExpressionContext[] expressions, CalvaVelParser.ExpressionContext context)
    {
      // Categories are tested in order (number, string, boolean), and the first match fixes the
      // required operand type.
      if (TokenUtilities.IsBinaryNumberOperator(binaryOpText))
      {
        return BinaryOperandsLogic(binaryOpText, expressions, CalvaVelType.Decimal, context);
      }

      if (TokenUtilities.IsBinaryStringOperator(binaryOpText))
      {
        return BinaryOperandsLogic(binaryOpText, expressions, CalvaVelType.String, context);
      }

      if (TokenUtilities.IsBinaryBooleanOperator(binaryOpText))
      {
        return BinaryOperandsLogic(binaryOpText, expressions, CalvaVelType.Boolean, context);
      }

      // Everything that has not returned yet is assumed to be a comparison operator or type check operator.
      // They both are handled largely the same way. They both return a boolean type.
      var leftResult = Visit(expressions[0]);
      var rightResult = Visit(expressions[1]);
      var intersectedTypes = new HashSet<CalvaVelType>();

      // Copies the left set before intersecting, so neither operand's result is changed; e.g.
      // {Decimal, String} with {String} gives {String}.
      intersectedTypes.UnionWith(leftResult.Types);
      intersectedTypes.IntersectWith(rightResult.Types);

      if (intersectedTypes.Count == 0)
      {
        string leftExpression = expressions[0].GetText();
        string rightExpression = expressions[1].GetText();
        string errorMessage;
        // The message depends on which sides have a single known type: both single gives a
        // type-versus-type message, and one single blames the other side.
        if (leftResult.Types.Count == 1 && rightResult.Types.Count == 1)
        {
          // No success and both expressions are known types. Therefore the expressions are both known and not compatible types.
          var textOfLeft = leftResult.Types.Single().ToDescription();
          var textOfRight = rightResult.Types.Single().ToDescription();

          errorMessage = string.Format("'{0}' can't compare a {1} and a {2}.", binaryOpText, textOfLeft, textOfRight);
        }
        else if (leftResult.Types.Count == 1)
        {
          var type = leftResult.Types.Single().ToDescription();
          errorMessage = string.Format("'{0}' can't compare '{1}' to '{2}' because '{2}' is not a {3}.", binaryOpText, leftExpression, rightExpression, type);
        }
        else if (rightResult.Types.Count == 1)
        {
          var type = rightResult.Types.Single().ToDescription();
          errorMessage = string.Format("'{0}' can't compare '{1}' to '{2}' because '{1}' is not a {3}.", binaryOpText, leftExpression, rightExpression, type);
        }
        else
        {
          errorMessage = string.Format("'{0}' can only be used between two expressions of the same type (e.g., between two strings).", binaryOpText);
        }

        throw new TypeCheckException(errorMessage, context);
      }

      // Both operands' recorded types are narrowed to the shared set before the Boolean result is
      // recorded on the comparison node.
      SetBinaryChildTypesOrThrow(expressions, context, intersectedTypes);

      var returnType = new ExpressionTypeCheckResult(CalvaVelType.Boolean);
      context.SetTypes(returnType.Types);
      return returnType;
    }

    private static ISet<CalvaVelType> GetSharedTypes(ExpressionTypeCheckResult type1, ExpressionTypeCheckResult type2)
    {
      // A fresh set is built from the first argument so the caller's results stay unchanged.
      var result = new HashSet<CalvaVelType>(type1.Types);
      result.IntersectWith(type2.Types);
      return result;
    }

    private static void SetBinaryChildTypesOrThrow(CalvaVelParser.ExpressionContext[] expressions, CalvaVelParser.ExpressionContext context, ISet<CalvaVelType> intersectedTypes)
    {
      // Overwrites both operands' recorded types with the narrowed set, then rejects the
      // expression if either node's ValueType reads Unknown afterwards.
      expressions[0].SetTypes(intersectedTypes);
      expressions[1].SetTypes(intersectedTypes);
      if (expressions[0].ValueType == CalvaVelType.Unknown ||
          expressions[1].ValueType == CalvaVelType.Unknown)
      {
        throw new TypeCheckException("Invalid comparison type.", context);
      }
    }

    private ExpressionTypeCheckResult BinaryOperandsLogic(string binaryOpText, CalvaVelParser.ExpressionContext[] expressions, CalvaVelType opType, CalvaVelParser.ExpressionContext context)
    {
      var leftResult = Visit(expressions[0]);
      var rightResult = Visit(expressions[1]);
      var leftText = expressions[0].GetText();
      var rightText = expressions[1].GetText();
      var opText = opType.ToDescription();
      // Each operand needs the required type among its possibilities; the checks below separate
      // the case where both fail from left-only and right-only failures, giving a message for
      // each.
      bool containsLeftType = leftResult.Contains(opType);
      bool containsRightType = rightResult.Contains(opType);

      if (!containsLeftType && !containsRightType)
      {
        throw new TypeCheckException(string.Format("'{0}' can't be used with '{1}' and '{2}' because they are not {3}s.", binaryOpText, leftText, rightText, opText), context);
      }

      if (!containsLeftType)
      {
        throw new TypeCheckException(string.Format("'{0}' can't be used with '{1}' because it is not a {2}.", binaryOpText, leftText, opText), context);
      }

      if (!containsRightType)
      {
        throw new TypeCheckException(string.Format("'{0}' can't be used with '{1}' because it is not a {2}.", binaryOpText, rightText, opText), context);
      }

      // The result is the required type alone, and both operands are narrowed to it, so an operand
      // typed {Decimal, String} under a number operator is recorded as Decimal.
      ExpressionTypeCheckResult result = new ExpressionTypeCheckResult(opType);
      context.SetTypes(result.Types);
      SetBinaryChildTypesOrThrow(expressions, context, result.Types);
      return result;
    }

    /// <summary>
    /// A statement's type is that of its first child, and a statement with no children is Void.
    /// </summary>
    private ExpressionTypeCheckResult StatementLogic(IParseTree context)
    {
      if (context.ChildCount > 0)
      {
        return Visit(context.GetChild(0));
      }
      return new ExpressionTypeCheckResult(CalvaVelType.Void);
    }

    private ExpressionTypeCheckResult ConditionalBranchLogic(CalvaVelParser.BlockContext blockContext, CalvaVelParser.ExpressionContext expressionContext, IParseTree context, string parentName)
    {
      var expressionResult = Visit(expressionContext);
      // The condition must include Boolean among its possible types; the branch's type is then its
      // block's type, meaning its last statement's type.
      if (!expressionResult.Types.Contains(CalvaVelType.Boolean))
      {
        throw new TypeCheckException(string.Format("{0} is not a {1}. {2} expected a {1}.", expressionContext.GetText(), "Boolean", parentName), context);
      }

      var blockResult = Visit(blockContext);
      return blockResult;
    }
  }
}
