/*
 * Common contract for evaluator values, exposing each value's CalvaVel type.
 */
using BRASATEC.Shared.CalvaVel.Abstractions;

namespace BRASATEC.Shared.CalvaVel.Evaluator
{
    public interface ICalvaVelValue
    {
        CalvaVelType Type { get; }
    }
}
