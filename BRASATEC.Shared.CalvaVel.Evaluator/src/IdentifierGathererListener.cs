using System.Collections.Generic;
using Antlr4.Runtime.Misc;
using BRASATEC.Shared.CalvaVel.Core;

namespace BRASATEC.Shared.CalvaVel.Evaluator
{
    /// <summary>
    /// Collects the names of the identifiers a parse tree uses, each once, ignoring case.
    /// </summary>
    public class IdentifierGathererListener : CalvaVelParserBaseListener
    {
        public ISet<string> IdentifierNames { get; } = new HashSet<string>(TokenUtilities.StringComparer);

        public override void EnterIdentifier([NotNull] CalvaVelParser.IdentifierContext context)
        {
            IdentifierNames.Add(context.Symbol().GetText());
        }
    }
}
