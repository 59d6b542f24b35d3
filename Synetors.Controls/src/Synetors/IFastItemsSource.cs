using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Threading;

namespace Synetors;

/// Interface representing a fast items source that exposes columns for fast access to items.
public interface IFastItemsSource : IGetItemAtIndex
{
    /// <summary>
    /// Gets the item at a position. Valid indexes run from 0 up to Count minus 1.
    /// </summary>
    object this[int index] { get; }

    /// <summary>
    /// Finds the position of an item in the source.
    /// </summary>
    int IndexOf(object item);

    /// <summary>
    /// Adds a new IFastItemColumn for the given property name.
    /// </summary>
    /// <param name="propertyName">The property to create a new IFastItemColumn for.</param>
    IFastItemColumn<double> RegisterColumn(string propertyName);

    /// <summary>
    /// Removes an IFastItemColumn.
    /// </summary>
    /// <param name="fastItemColumn">The IFastItemColumn to remove.</param>
    void DeregisterColumn(IFastItemColumnPropertyName fastItemColumn);

    /// <summary>
    /// Adds a new IFastItemColumn for the given property name.
    /// </summary>
    /// <param name="propertyName">The property to create a new IFastItemColumn for.</param>
    IFastItemColumn<int> RegisterColumnInt(string propertyName);

    /// <summary>
    /// Adds a new IFastItemColumn for the given property name.
    /// </summary>
    /// <param name="propertyName">The property to create a new IFastItemColumn for.</param>
    IFastItemColumn<Object> RegisterColumnObject(string propertyName);

    /// <summary>
    /// Adds a new IFastItemColumn for the given property name.
    /// </summary>
    /// <param name="propertyName">The property to create a new IFastItemColumn for.</param>
    IFastItemColumn<DateTime> RegisterColumnDateTime(string propertyName);

    /// <summary>
    /// Event raised when the contents of the source collection has changed and the columns need to be reloaded.
    /// </summary>
    event EventHandler<FastItemsSourceEventArgs> Event;

    /// <summary>
    /// Returns a reference to the contents of this IFastItemsSource as an IList.
    /// </summary>
    /// <returns></returns>
    IList ContentsAsIList();

    /// <summary>
    /// The number of items in the source. Every column registered on it has this same length.
    /// </summary>
    int Count { get; }

    /// <summary>
    /// The dispatcher events are raised on. Collection changes from other threads are passed
    /// through it before columns update.
    /// </summary>
    Dispatcher Dispatcher { get; set; }
}
