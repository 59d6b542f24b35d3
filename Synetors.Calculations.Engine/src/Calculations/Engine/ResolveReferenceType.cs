/*
 * Tells which side of a formula a reference is resolved for.
 */
namespace Synetors.Calculations.Engine
{
    public enum ResolveReferenceType
    {
        LeftHandSide,
        RightHandSide
    }
}
