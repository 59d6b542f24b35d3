/*
 * A flags enum whose only bit selects child references that carry formulas.
 */
namespace Synetors.Calculations.Engine
{
    using System;

    [Flags]
    public enum ChildReferenceType
    {
        ReferencesWithFormulas = 1
    }
}
