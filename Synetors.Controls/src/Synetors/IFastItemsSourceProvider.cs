using System.Collections;
using System.Collections.Generic;

namespace Synetors;

/// <summary>
/// Provides lifetimewise associations of collections of items with a balanced IFastItemsSource so that
/// any given collection has only one IFastItemsSource of it ever, but multiple different collections may
/// share one underlying IFastItemsSource.
/// </summary>
public interface IFastItemsSourceProvider
{
    /// <summary>
    /// Return the IFastItemsSource to use for access to the contents of the given IEnumerable, 
    /// evaluates to null if no such IFastItemsSource is available for that IEnumerable implementation.
    /// </summary>
    /// <param name="target">The IEnumerable to acquire an IFastItemsSource for.</param>
    /// <returns>If no such IFastItemsSource is available, returns null.</returns>
    IFastItemsSource GetFastItemsSource(IEnumerable target);

    /// <summary>
    /// Detaches an IFastItemsSource from an IEnumerable which was previously targeted by Acquire.
    /// </summary>
    IFastItemsSource ReleaseFastItemsSource(IEnumerable itemsSource);
}
