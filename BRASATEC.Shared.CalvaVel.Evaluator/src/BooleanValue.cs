/*
 * Mutable value object the evaluator uses for booleans; Type always reports Boolean.
 */
using BRASATEC.Shared.CalvaVel.Abstractions;

namespace BRASATEC.Shared.CalvaVel.Evaluator;

public class BooleanValue : ICalvaVelValue
{
    public CalvaVelType Type => CalvaVelType.Boolean;
    public bool Value { get; set; }
}
