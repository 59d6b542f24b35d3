using Synetors.Collections;
using Synetors.Calculations.Engine;

namespace Synetors.Calculations
{
    /// <summary>
    /// Represent a collection of <see cref="ItemCalculationBase"/>s objects. Internal base class used by <see cref="ItemCalculationCollection"/> and 
    /// <see cref="ListCalculationCollection"/>.
    /// </summary>
    /// <typeparam name="T">Could be type of either <see cref="ItemCalculation"/> or <see cref="ListCalculation"/>.</typeparam>
    public class ItemCalculationBaseCollection<T> : ObservableCollectionExtended<T> where T : ItemCalculationBase
    {
        /// <summary>
        /// Internal, so types outside this assembly cannot derive from it; the public sealed
        /// subclasses are the entry points.
        /// </summary>
        internal ItemCalculationBaseCollection() { }

        /// <summary>
        /// Asks every item, in collection order, to invalidate its reference; an empty collection
        /// does nothing.
        /// </summary>
        internal void InvalidateReferences()
        {
            foreach (T ic in this)
            {
                ic.InvalidateReference();
            }
        }
    }

    /// <summary>
    /// Represent a collection of <see cref="ItemCalculation"/> objects.
    /// </summary>
    public sealed class ItemCalculationCollection : ItemCalculationBaseCollection<ItemCalculation>
    {
        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public ItemCalculationCollection() { }
    }

    /// <summary>
    /// Represent a collection of <see cref="ListCalculation"/> objects.
    /// </summary>
    public sealed class ListCalculationCollection : ItemCalculationBaseCollection<ListCalculation>
    {
        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public ListCalculationCollection() { }
    }
}
