using System;
using System.Collections;
using System.Collections.Generic;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    /// <summary>
    /// Represents a list of conditional price tables associated with an exercise.
    /// </summary>
    public interface IConditionalPriceInfo : IList<ConditionalPriceTable>
    {
        /// <summary>
        /// Gets the collection of price attributes available for this exercise.
        /// </summary>
        IEnumerable<int> PriceAttributes { get; }

        /// <summary>
        /// Gets the collection of price attributes associated with an enabled conditional
        /// price table.
        /// </summary>
        IEnumerable<int> EnabledPriceAttributes { get; }

        /// <summary>
        /// Gets a list of participating attributes associated with a specified price attribute.
        /// </summary>
        /// <param name="priceattribute">The price attribute.</param>
        /// <returns>A collection of participating attributes.</returns>
        /// <exception cref="KeyNotFoundException">Thrown when <paramref name="priceattribute"/>
        /// does not match the price attribute for any of the tables.</exception>
        /// <exception cref="InvalidOperationException">Thrown when more than one conditional
        /// price table has a common price attribute label.</exception>
        int[] GetParticipatingAttributesByPrice(int priceattribute);
    }
}
