using System.Collections.Generic;
using System.Linq;
using BRASATEC.Extensions.Core;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    /// <summary>
    /// Container for PricingTables used with this particular model.
    /// </summary>
    public class ConditionalPriceInfo : List<ConditionalPriceTable>, IConditionalPriceInfo
    {
        /// <summary>
        /// Gets the enumerable collection of indices where each index is a zero-based attribute index referring to an
        /// individual pricing table.
        /// </summary>
        /// <value>The enumerable collection of indices mapping pricing tables back to their attributes.</value>
        public IEnumerable<int> PriceAttributes => this.Select(t => t.PriceAttribute);

        /// <summary>
        /// Only tables flagged Enabled contribute, so this can be shorter than PriceAttributes.
        /// Order follows list order, not attribute index order.
        /// </summary>
        public IEnumerable<int> EnabledPriceAttributes => this.Where(t => t.Enabled).Select(t => t.PriceAttribute);

        /// <summary>
        /// Retrieves the enabled attributes which are participating in pricing based on a 
        /// specific zero-based index which refers to an attribute linked to a pricing table configuration.
        /// Constructed to support depreciated code.
        /// </summary>
        /// <param name="priceattribute">Zero-based index which refers to the attribute whose
        /// pricing table configuration is desired.</param>
        /// <returns>An array of participating attributes for a specific pricing attribute.</returns>
        public int[] GetParticipatingAttributesByPrice(int priceattribute) => 
		    this[this.IndexOf(t => t.Enabled && t.PriceAttribute == priceattribute)].ParticipatingAttributes;
    }
}
