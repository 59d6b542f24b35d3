using System.Linq;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;

namespace BRASATEC.Shared.CalvaVel.Core
{
    /// <summary>
    /// Counts the statements on the longest path through a script: statements in sequence add up,
    /// an if statement counts its test plus its longest branch, and an expression counts one.
    /// </summary>
    public class LongestStatementPathVisitor : CalvaVelParserBaseVisitor<int>
    {
        public override int Visit(IParseTree tree)
        {
            return tree is CalvaVelParser.ExpressionContext ? 1 : base.Visit(tree);
        }

        public override int VisitScriptStatement([NotNull] CalvaVelParser.ScriptStatementContext context)
        {
            return context.ChildCount == 0 ? 0 : Visit(context.GetChild(0));
        }

        public override int VisitBlockStatement([NotNull] CalvaVelParser.BlockStatementContext context)
        {
            return Visit(context.GetChild(0));
        }

        public override int VisitBranch([NotNull] CalvaVelParser.BranchContext context)
        {
            var blocks = context.elseIfBranch().Select(b => b.block()).Append(context.ifBranch().block());
            if (context.elseBranch() != null)
            {
                blocks = blocks.Append(context.elseBranch().block());
            }
            return 1 + blocks.Max(Visit);
        }

        public override int VisitUnverifiedBlock([NotNull] CalvaVelParser.UnverifiedBlockContext context)
        {
            return 1;
        }

        protected override int AggregateResult(int aggregate, int nextResult)
        {
            return aggregate + nextResult;
        }
    }
}
