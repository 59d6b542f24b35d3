/*
 * Mutable value object the evaluator uses for strings; Type always reports String.
 */
using BRASATEC.Shared.CalvaVel.Abstractions;

namespace BRASATEC.Shared.CalvaVel.Evaluator;

public class StringValue : ICalvaVelValue
{
    public CalvaVelType Type => CalvaVelType.String;
    public string Value { get; set; }
}
