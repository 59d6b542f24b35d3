using JetBrains.Annotations;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    /// <summary>
    /// Represents a market pricing table.
    /// </summary>
    /// <remarks>
    /// A market pricing table formally associates a set of attribute levels into
    /// a market price.
    /// </remarks>
    [PublicAPI]
    public interface IPricingTable
    {
        /// <summary>
        /// Gets the label of the <see cref="IPricingTable"/>.
        /// </summary>
        string Label { get; }

        /// <summary>
        /// Gets the type of pricing table.
        /// </summary>
        PricingTableType Type { get; }

        /// <summary>
        /// Gets a frequency count of pricing values supported by the table.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets an alias to the ParticipatingAttributes of the PriceAttribute.
        /// </summary>
        int[] ParticipatingAttributes { get; }

        /// <summary>
        /// Gets the neutral attribute label whose levels represent the price points.
        /// </summary>
        int PriceAttribute { get; }

        /// <summary>
        /// Gets the frequency count of participating attributes.
        /// </summary>
        int TupleCount { get; }

        /// <summary>
        /// Gets the specific combination of attributes that match a tuple index.
        /// </summary>
        /// <param name="idx">The index into the collection of tuples (level combinations).</param>
        /// <returns>An integer array containing the selected attribute levels.</returns>
        int[] GetTuple(int idx);

        /// <summary>
        /// Determines the index of a specific attribute level combination in a <see cref="IPricingTable"/>.
        /// </summary>
        /// <param name="levels">An array containing level indexes.</param>
        /// <returns>The index associated with the attribute levels, or <see langword="-1"/> if the attribute
        /// combination was not found.</returns>
        int GetTupleIndex(params int[] levels);

        /// <summary>
        /// Gets the pricing values that match the participating attributes (parents).
        /// </summary>
        /// <param name="levels">An array of ints representing parent values associated with a price.</param>
        /// <returns>The pricing string associated with the level combinations.</returns>
        string GetValue(int[] levels);

        /// <summary>
        /// Assigns a <c>label</c> value to a specific participating attribute row in the Pricing table.
        /// </summary>
        /// <param name="levels">The list of parent values (columns) leading to the desired cell.</param>
        /// <param name="value">The value to assign to the specified cell.</param>
        void SetValue(int[] levels, string value);
    }
}
