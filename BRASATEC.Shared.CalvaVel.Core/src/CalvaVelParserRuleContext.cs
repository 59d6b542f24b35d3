using System.Collections.Generic;
using System.Linq;
using Antlr4.Runtime;
using BRASATEC.Shared.CalvaVel.Abstractions;

namespace BRASATEC.Shared.CalvaVel.Core
{
    /// <summary>
    /// Base of every CalvaVelParser context (the grammar's contextSuperClass): the type checker
    /// stores on each node the types it may have.
    /// </summary>
    public class CalvaVelParserRuleContext : ParserRuleContext
    {
        public CalvaVelParserRuleContext()
        {
        }

        public CalvaVelParserRuleContext(ParserRuleContext parent, int invokingStateNumber)
            : base(parent, invokingStateNumber)
        {
        }

        public ISet<CalvaVelType> Types { get; private set; } = new HashSet<CalvaVelType>();

        /// <summary>
        /// The one type the node has, or Unknown while it may have none or several.
        /// </summary>
        public CalvaVelType ValueType => Types.Count == 1 ? Types.Single() : CalvaVelType.Unknown;

        public void SetTypes(ISet<CalvaVelType> types)
        {
            Types = new HashSet<CalvaVelType>(types);
        }
    }
}
