using System.Collections;
using System.Collections.Generic;

namespace Synetors;

/// Interface representing a fast item column.
public interface IFastItemColumn<T> : IList<T>, IFastItemColumnPropertyName, IGetItemAtIndex
{
    /// <summary>
    /// Gets the minimum value.
    /// </summary>
    T Minimum { get; }

    /// <summary>
    /// Gets the maximum value.
    /// </summary>
    T Maximum { get; }

    /// <summary>
    /// Whether there may be unknown values.
    /// </summary>
    bool MayContainUnknowns { get; }
}
