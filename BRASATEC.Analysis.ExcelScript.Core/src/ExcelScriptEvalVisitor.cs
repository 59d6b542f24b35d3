/*
 * Evaluates a parsed formula tree by visiting it bottom-up: scalar expressions yield boxed
 * doubles, and argument lists yield List<object>. Booleans are carried as 1.0 and 0.0, and
 * comparisons produce the same values. Identifiers and the reserved functions (Share, NetShare,
 * RespCount, MarketSize) read values from a case-insensitive copy of the caller's variable
 * dictionary. A function call first visits its argument node, then dispatches on the lower-cased
 * name to a private helper that coerces values through ObjectToDouble or ObjectToList. Type
 * mismatches and wrong argument counts throw ExcelScriptException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Antlr4.Runtime.Misc;

namespace BRASATEC.Analysis.ExcelScript.Core
{
    internal class ExcelScriptEvalVisitor : ExcelScriptBaseVisitor<object>
    {
        private readonly ExcelScriptSymbolTable _symboltable;
        private readonly IDictionary<string, double> _userdefinedvariables;
        /// <summary>
        /// The constructor always replaces this initial value with its locale argument.
        /// </summary>
        private readonly CultureInfo _locale = CultureInfo.InvariantCulture;

        public ExcelScriptEvalVisitor(ExcelScriptSymbolTable symbols, IDictionary<string, double> userdefinedvariables, CultureInfo locale)
        {
            _symboltable = symbols;
            // The copy uses a case-insensitive comparer, so "share" finds a key given as "Share".
            // Two input keys that differ only by case make this constructor throw
            // ArgumentException, and later changes to the caller's dictionary are not seen.
            _userdefinedvariables = new Dictionary<string, double>(userdefinedvariables, StringComparer.InvariantCultureIgnoreCase);
            _locale = locale;
        }

        #region Literal Visitors

        public override object VisitSingleNumberLiteral([NotNull]ExcelScriptParser.SingleNumberLiteralContext context)
        {
            // NumberStyles.Number allows a sign, surrounding whitespace, a decimal point and group
            // separators but no exponent, all read through the given locale; with the invariant
            // culture "1,000.5" parses as 1000.5.
            return double.Parse(context.GetChild(0).GetText(), NumberStyles.Number, _locale);
        }

        public override object VisitNumberLiteral(ExcelScriptParser.NumberLiteralContext context)
        {
            return double.Parse(context.GetText(), NumberStyles.Number, _locale);
        }

        public override object VisitBooleanLiteral(ExcelScriptParser.BooleanLiteralContext context)
        {
            // After trimming and lower-casing, only "true" gives 1.0; every other literal text
            // gives 0.0.
            return context.GetText().Trim().ToLower() == "true" ? 1.0d : 0.0d;
        }

        #endregion

        #region Identifier Visitors

        public override object VisitSingleIdentifier([NotNull]ExcelScriptParser.SingleIdentifierContext context)
        {
            string text = context.GetChild(0).GetText();

            // A name with no matching variable falls back to the base visitor's default handling
            // of the node's children.
            if (_userdefinedvariables.ContainsKey(text))
            {
                return _userdefinedvariables[text];
            }

            return base.VisitSingleIdentifier(context);
        }

        public override object VisitIdentifierExpression(ExcelScriptParser.IdentifierExpressionContext context)
        {
            string functionname = context.GetText();

            // The symbol table must type the full node text as Number; the value is then read from
            // the variable copy under the same text.
            if (_symboltable.GetVariableSymbol(functionname).Type != ExcelScriptValueType.Number)
            {
                throw new ExcelScriptException(
                    string.Format("{0} does not evaluate to a number.", functionname), null);
            }

            return _userdefinedvariables[functionname];
        }

        #endregion

        #region Expression Visitors

        public override object VisitParenExpression(ExcelScriptParser.ParenExpressionContext context)
        {
            // Child 0 and child 2 are the brackets, so child 1 is the enclosed expression.
            return Visit(context.GetChild(1));
        }

        public override object VisitArguments(ExcelScriptParser.ArgumentsContext context)
        {
            // When the arguments rule matched nothing, null is passed on to the function helper;
            // otherwise child 1 is the expression list between the brackets.
            if (context.ChildCount == 0)
            {
                return null;
            }

            return Visit(context.GetChild(1));
        }

        public override object VisitExpressionList(ExcelScriptParser.ExpressionListContext context)
        {
            var result = new List<object>();

            // Children alternate expression, separator, expression, so stepping by 2 keeps only
            // the expressions: five children give indices 0, 2 and 4, producing a three-item list.
            for (int i = 0, j = context.ChildCount; i < j; i += 2)
            {
                result.Add(Visit(context.GetChild(i)));
            }

            return result;
        }

        public override object VisitUnarySignExpression(ExcelScriptParser.UnarySignExpressionContext context)
        {
            // Child 0 is the sign token and child 1 the operand; "+" returns the operand
            // unchanged, and "-" turns 2 into -2.0.
            object right = Visit(context.GetChild(1));

            if (!(right is double))
            {
                throw new ExcelScriptException(
                    string.Format("{0} is not a number.", right.ToString()), null);
            }

            string op = ((Antlr4.Runtime.Tree.ITerminalNode)context.GetChild(0)).Symbol.Text;

            return op == "-" ? -(double)right : right;
        }

        public override object VisitMulDivPowModExpression(ExcelScriptParser.MulDivPowModExpressionContext context)
        {
            // Both operands are evaluated before either is type-checked, so an error inside the
            // right operand surfaces first if both sides fail.
            object left = Visit(context.GetChild(0));
            object right = Visit(context.GetChild(2));
            string op = ((Antlr4.Runtime.Tree.ITerminalNode)context.GetChild(1)).Symbol.Text;

            if (!(left is double))
            {
                throw new ExcelScriptException(
                    string.Format("{0} is not a number.", left.ToString()), null);
            }

            if (!(right is double))
            {
                throw new ExcelScriptException(
                    string.Format("{0} is not a number.", right.ToString()), null);
            }

            double leftvalue = (double)left;
            double rightvalue;

            switch (op)
            {
                case "*":
                    return leftvalue * (double)right;
                case "/":
                    rightvalue = (double)right;

                    // Dividing by zero gives NaN instead of infinity, so 5 / 0 evaluates to NaN.
                    return rightvalue == 0.0d ? double.NaN : leftvalue / rightvalue;
                case "^":
                    // Math.Pow gives 8 for 2 ^ 3, and it gives NaN for a negative base with a
                    // fractional exponent.
                    return Math.Pow(leftvalue, (double)right);
                case "%":
                    rightvalue = (double)right;

                    // C# remainder keeps the dividend's sign, so -7 % 3 gives -1; a zero divisor
                    // gives NaN.
                    return rightvalue == 0.0d ? double.NaN : leftvalue % rightvalue;
            }

            // An operator token not matched above yields NaN.
            return double.NaN;
        }

        public override object VisitAddSubExpression(ExcelScriptParser.AddSubExpressionContext context)
        {
            object left = Visit(context.GetChild(0));
            object right = Visit(context.GetChild(2));
            string op = ((Antlr4.Runtime.Tree.ITerminalNode)context.GetChild(1)).Symbol.Text;

            if (!(left is double))
            {
                throw new ExcelScriptException(
                    string.Format("{0} is not a number.", left.ToString()), null);
            }

            if (!(right is double))
            {
                throw new ExcelScriptException(
                    string.Format("{0} is not a number.", right.ToString()), null);
            }

            switch (op)
            {
                case "+":
                    return (double)left + (double)right;
                case "-":
                    return (double)left - (double)right;
            }

            // An operator other than "+" or "-" yields NaN.
            return double.NaN;
        }

        public override object VisitCompareExpression(ExcelScriptParser.CompareExpressionContext context)
        {
            object left = Visit(context.GetChild(0));
            object right = Visit(context.GetChild(2));
            string op = ((Antlr4.Runtime.Tree.ITerminalNode)context.GetChild(1)).Symbol.Text;

            if (!(left is double))
            {
                throw new ExcelScriptException(
                    string.Format("{0} is not a number.", left.ToString()), null);
            }

            if (!(right is double))
            {
                throw new ExcelScriptException(
                    string.Format("{0} is not a number.", right.ToString()), null);
            }

            // Each comparison yields 1.0 or 0.0. A NaN operand makes all four false and gives 0.0,
            // and an unmatched operator also gives 0.0, not NaN.
            switch (op)
            {
                case ">":
                    return (double)left > (double)right ? 1.0d : 0.0d;
                case ">=":
                    return (double)left >= (double)right ? 1.0d : 0.0d;
                case "<":
                    return (double)left < (double)right ? 1.0d : 0.0d;
                case "<=":
                    return (double)left <= (double)right ? 1.0d : 0.0d;
            }

            return 0.0d;
        }

        public override object VisitEqualCompareExpression(ExcelScriptParser.EqualCompareExpressionContext context)
        {
            object left = Visit(context.GetChild(0));
            object right = Visit(context.GetChild(2));
            string op = ((Antlr4.Runtime.Tree.ITerminalNode)context.GetChild(1)).Symbol.Text;

            if (!(left is double))
            {
                throw new ExcelScriptException(
                    string.Format("{0} is not a number.", left.ToString()), null);
            }

            if (!(right is double))
            {
                throw new ExcelScriptException(
                    string.Format("{0} is not a number.", right.ToString()), null);
            }

            // With NaN on either side, "=" gives 0.0 and "<>" gives 1.0, because NaN never equals
            // anything.
            switch (op)
            {
                case "=":
                    return (double)left == (double)right ? 1.0d : 0.0d;
                case "<>":
                    return (double)left != (double)right ? 1.0d : 0.0d;
            }

            return double.NaN;
        }

        public override object VisitFunctionCallExpression(ExcelScriptParser.FunctionCallExpressionContext context)
        {
            // Lower-casing makes function names case-insensitive. The argument node is visited
            // before dispatch, so E and Pi still evaluate any arguments they are given.
            string function = ((Antlr4.Runtime.Tree.ITerminalNode)context.GetChild(0)).Symbol.Text.ToLower();
            object arguments = Visit(context.GetChild(1));

            switch (function)
            {
                case "abs":
                    return Abs(arguments);
                case "average":
                    return Average(arguments);
                case "e":
                    return Math.E;
                case "exp":
                    return Exp(arguments);
                case "log":
                    return Log(arguments);
                case "ln":
                    return Ln(arguments);
                case "max":
                    return Max(arguments);
                case "min":
                    return Min(arguments);
                case "pi":
                    return Math.PI;
                case "product":
                    return Product(arguments);
                case "sum":
                    return Sum(arguments);
                case "sqrt":
                    return Sqrt(arguments);
                case "and":
                    return And(arguments);
                case "or":
                    return Or(arguments);
                case "not":
                    return Not(arguments);
                case "if":
                    return If(arguments);
                // These four names ignore their arguments and return a reserved value that the
                // caller supplies as a variable.
                case "share":
                case "marketsize":
                case "respcount":
                case "netshare":
                    return Reference(function);
            }

            // An unrecognised function name yields NaN rather than an error.
            return double.NaN;
        }

        #endregion

        #region Function Implentations

        private double Abs(object arguments)
        {
            // ObjectToDouble unwraps the one-element argument list, so Abs with the single
            // argument -3 gets [-3.0] and returns 3.0.
            return Math.Abs(ObjectToDouble(arguments));
        }

        private double Average(object arguments)
        {
            // An empty argument list makes Enumerable.Average throw InvalidOperationException
            // rather than ExcelScriptException.
            return ObjectToList(arguments).Select(a => ObjectToDouble(a)).Average();
        }

        private double Exp(object arguments)
        {
            return Math.Exp(ObjectToDouble(arguments));
        }

        private double Log(object arguments)
        {
            var values = ObjectToList(arguments).Select(a => ObjectToDouble(a)).ToList();

            if (values.Count() != 2)
            {
                throw new ExcelScriptException(
                    string.Format("The Log() function requires two parameters."), null);
            }

            // Math.Log(value, base) takes the first argument as the value and the second as the
            // base, so arguments 8 and 2 give 3.
            return Math.Log(values[0], values[1]);
        }

        private double Ln(object arguments)
        {
            // Math.Log gives negative infinity for 0 and NaN for a negative argument.
            return Math.Log(ObjectToDouble(arguments));
        }

        private double Max(object arguments)
        {
            // The projection is lazy, so Count() and Max() each enumerate it and convert every
            // element twice. The same holds for Min, Product, Sum, And and Or.
            var arguments2 = ObjectToList(arguments).Select(a => ObjectToDouble(a));

            if (arguments2.Count() < 2)
            {
                throw new ExcelScriptException(
                    string.Format("The Max() function requires at least two parameters."), null);
            }

            return arguments2.Max();
        }

        private double Min(object arguments)
        {
            var arguments2 = ObjectToList(arguments).Select(a => ObjectToDouble(a));

            if (arguments2.Count() < 2)
            {
                throw new ExcelScriptException(
                    string.Format("The Min() function requires at least two parameters."), null);
            }

            return arguments2.Min();
        }

        private double Product(object arguments)
        {
            var arguments2 = ObjectToList(arguments).Select(a => ObjectToDouble(a));

            if (arguments2.Count() < 2)
            {
                throw new ExcelScriptException(
                    string.Format("The Product() function requires at least two parameters."), null);
            }

            // Aggregate without a seed starts from the first element, so 2, 3 and 4 give 24.
            return arguments2.Aggregate((acc, val) => acc * val);
        }

        private double Sum(object arguments)
        {
            var arguments2 = ObjectToList(arguments).Select(a => ObjectToDouble(a));

            if (arguments2.Count() < 2)
            {
                throw new ExcelScriptException(
                    string.Format("The Sum() function requires at least two parameters."), null);
            }

            return arguments2.Sum();
        }

        private double Sqrt(object arguments)
        {
            return Math.Sqrt(ObjectToDouble(arguments));
        }

        private double And(object arguments)
        {
            var arguments2 = ObjectToList(arguments).Select(a => ObjectToDouble(a));

            if (arguments2.Count() < 2)
            {
                throw new ExcelScriptException(
                    string.Format("The And() function requires at least two parameters."), null);
            }

            // A NaN argument counts as true here, because NaN != 0.0 holds.
            return arguments2.All(b => b != 0.0d) ? 1.0d : 0.0d;
        }

        private double Or(object arguments)
        {
            var arguments2 = ObjectToList(arguments).Select(a => ObjectToDouble(a));

            if (arguments2.Count() < 2)
            {
                throw new ExcelScriptException(
                    string.Format("The Or() function requires at least two parameters."), null);
            }

            // Returns 1.0 as soon as any argument is non-zero, including NaN.
            return arguments2.Any(b => b != 0.0d) ? 1.0d : 0.0d;
        }

        private double Not(object arguments)
        {
            // Only an exact 0.0 gives 1.0; NaN and every other value give 0.0.
            return ObjectToDouble(arguments) == 0.0d ? 1.0d : 0.0d;
        }

        private double If(object arguments)
        {
            // All three arguments were already evaluated when the argument node was visited, so an
            // error in the branch not taken still aborts the call.
            var values = ObjectToList(arguments).ToList();

            if (values.Count() != 3)
            {
                throw new ExcelScriptException(
                    string.Format("The If() function requires three parameters."), null);
            }

            double condition = ObjectToDouble(values[0]);
            double valueiftrue = ObjectToDouble(values[1]);
            double valueiffalse = ObjectToDouble(values[2]);

            // Any non-zero condition, NaN included, selects the second argument.
            return condition == 0.0d ? valueiffalse : valueiftrue;
        }

        // used to cast a single value to a double value
        private double ObjectToDouble(object obj)
        {
            // if it's already a double, perfect
            if (obj is double)
            {
                return (double)obj;
            }

            // try to treat it as a list that contains a single double
            var list = obj as List<object>;

            // A list unwraps only when it has exactly one element and that element is a double, so
            // the argument list [9.0] becomes 9.0 and a two-element list throws.
            if (list != null && list.Count() == 1 && list[0] is double)
            {
                return (double)list[0];
            }

            // not a number
            throw new ExcelScriptException(
                string.Format("{0} is not a number.", obj.ToString()), null);
        }

        // used to cast a list of objects to a list
        private List<object> ObjectToList(object obj)
        {
            // if it's not a list, it can't be used
            if (!(obj is List<object>))
            {
                // List-based helpers need the argument node to have produced a List<object>; a
                // bare double or null is rejected here.
                throw new ExcelScriptException(
                    string.Format("{0} is not a list.", obj.ToString()), null);
            }

            return (List<object>)obj;
        }

        private double Reference(string function)
        {
            string symbolname = null;

            // Maps the lower-cased function name to its reserved variable key; the caller must
            // supply these keys, in any letter case.
            switch (function)
            {
                case "share":
                    symbolname = "Reserved_Share_Value";
                    break;
                case "netshare":
                    symbolname = "Reserved_Netted_Share_Value";
                    break;
                case "respcount":
                    symbolname = "Reserved_Respcount_Value";
                    break;
                case "marketsize":
                    symbolname = "Reserved_Market_Size";
                    break;
            }

            // A reserved key the caller did not supply throws instead of yielding NaN.
            if (!_userdefinedvariables.ContainsKey(symbolname))
            {
                throw new ExcelScriptException(
                    string.Format("An expected reserved word was not found in the symbol table.", symbolname), null);
            }

            return _userdefinedvariables[symbolname];
        }

        #endregion
    }
}
