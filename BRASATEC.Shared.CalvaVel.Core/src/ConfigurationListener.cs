/*
 * Enforces a host's ICalvaVelConfiguration on a parsed script. As a tree walker visits nodes, each
 * Enter override checks the feature or operator at that node against the configuration. At the
 * first one that is not enabled it throws a TypeCheckException carrying that node. Branches,
 * function calls, ternary expressions, HTML blocks and unverified blocks map to boolean switches.
 * Unary and binary operator nodes turn their operator text into an OperatorToken flag and test it
 * against the matching flag set. Nothing is collected, so a walk either finishes silently or stops
 * at the first violation.
 */
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using BRASATEC.Shared.CalvaVel.Abstractions;

namespace BRASATEC.Shared.CalvaVel.Core
{
    /// <summary>
    /// Walks a parse tree and throws at the first language feature or operator the configuration
    /// does not enable.
    /// </summary>
    public class ConfigurationListener : CalvaVelParserBaseListener
    {
        internal const string FeatureNotEnabledFormat = "{0} are not allowed in this script.";
        internal const string OperatorNotEnabledFormat = "The operator '{0}' is not allowed in this script.";

        private readonly ICalvaVelConfiguration _configuration;

        public ConfigurationListener(ICalvaVelConfiguration configuration)
        {
            _configuration = configuration;
        }

        public override void EnterBranch([NotNull] CalvaVelParser.BranchContext context)
        {
            // Example message: "If statements are not allowed in this script."
            Check(_configuration.EnableIfStatements, "If statements", context);
        }

        public override void EnterFunctionCallExpression([NotNull] CalvaVelParser.FunctionCallExpressionContext context)
        {
            Check(_configuration.EnableFunctionCalls, "Function calls", context);
        }

        public override void EnterTernaryExpression([NotNull] CalvaVelParser.TernaryExpressionContext context)
        {
            Check(_configuration.EnableFunctionCalls, "Function calls", context);
        }

        public override void EnterHtmlBlock([NotNull] CalvaVelParser.HtmlBlockContext context)
        {
            Check(_configuration.EnableHtmlBlocks, "HTML blocks", context);
        }

        public override void EnterUnverifiedBlock([NotNull] CalvaVelParser.UnverifiedBlockContext context)
        {
            Check(_configuration.EnableUnverifiedPerl, "Perl blocks", context);
        }

        public override void EnterUnaryOpExpression([NotNull] CalvaVelParser.UnaryOpExpressionContext context)
        {
            // Child 0 of a unary expression node is its operator symbol, and its text is what gets
            // converted to a flag.
            string op = context.GetChild(0).GetText();
            OperatorToken token = TokenUtilities.ConvertToOperatorToken(op);
            // The unary minus and plus have flags of their own, apart from the binary ones.
            if (token == OperatorToken.Minus)
            {
                // Example: "-x" converts to Minus and is checked as NegationOperator, so
                // EnabledUnaryOperators can allow it without listing Minus.
                token = OperatorToken.NegationOperator;
            }
            else if (token == OperatorToken.Plus)
            {
                token = OperatorToken.AbsOperator;
            }
            CheckOperator(_configuration.EnabledUnaryOperators, token, op, context);
        }

        public override void EnterZeroLevelBinaryOpExpression([NotNull] CalvaVelParser.ZeroLevelBinaryOpExpressionContext context) => CheckBinaryOperator(context);

        public override void EnterFirstLevelBinaryOpExpression([NotNull] CalvaVelParser.FirstLevelBinaryOpExpressionContext context) => CheckBinaryOperator(context);

        public override void EnterSecondLevelBinaryOpExpression([NotNull] CalvaVelParser.SecondLevelBinaryOpExpressionContext context) => CheckBinaryOperator(context);

        public override void EnterThirdLevelBinaryOpExpression([NotNull] CalvaVelParser.ThirdLevelBinaryOpExpressionContext context) => CheckBinaryOperator(context);

        public override void EnterFourthLevelBinaryOpExpression([NotNull] CalvaVelParser.FourthLevelBinaryOpExpressionContext context) => CheckBinaryOperator(context);

        public override void EnterFifthLevelBinaryOpExpression([NotNull] CalvaVelParser.FifthLevelBinaryOpExpressionContext context) => CheckBinaryOperator(context);

        public override void EnterSixthLevelBinaryOpExpression([NotNull] CalvaVelParser.SixthLevelBinaryOpExpressionContext context) => CheckBinaryOperator(context);

        private void CheckBinaryOperator(ParserRuleContext context)
        {
            // Child 1 of each binary level is the operator between the two operands. All seven
            // precedence levels share this one check.
            string op = context.GetChild(1).GetText();
            CheckOperator(_configuration.EnabledBinaryOperators, TokenUtilities.ConvertToOperatorToken(op), op, context);
        }

        private static void CheckOperator(OperatorToken enabled, OperatorToken token, string op, ParserRuleContext context)
        {
            // A token passes only if all its bits are set in the enabled set, and Unknown (0)
            // always passes. Example: enabled Plus|Minus with token Mult gives 0, not Mult, so it
            // throws.
            if ((enabled & token) != token)
            {
                throw new TypeCheckException(string.Format(OperatorNotEnabledFormat, op), context);
            }
        }

        private static void Check(bool enabled, string feature, ParserRuleContext context)
        {
            if (!enabled)
            {
                throw new TypeCheckException(string.Format(FeatureNotEnabledFormat, feature), context);
            }
        }
    }
}
