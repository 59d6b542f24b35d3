/*
 * Mutable value object the evaluator uses for numbers, stored as double.
 */
using BRASATEC.Shared.CalvaVel.Abstractions;

namespace BRASATEC.Shared.CalvaVel.Evaluator;

public class NumberValue : ICalvaVelValue
{
    public CalvaVelType Type => CalvaVelType.Number;
    public double Value { get; set; }
}
