using System.Collections.Generic;

namespace BRASATEC.Shared.CalvaVel.Abstractions
{
    /// <summary>
    /// The set of types an expression may have; an expression whose type is not known yet may have
    /// several.
    /// </summary>
    public class ExpressionTypeCheckResult
    {
        public ExpressionTypeCheckResult(params CalvaVelType[] types)
            : this((IEnumerable<CalvaVelType>)types)
        {
        }

        public ExpressionTypeCheckResult(IEnumerable<CalvaVelType> types)
        {
            Types = new HashSet<CalvaVelType>(types);
        }

        public ISet<CalvaVelType> Types { get; }

        public bool Contains(CalvaVelType type)
        {
            return Types.Contains(type);
        }
    }
}
