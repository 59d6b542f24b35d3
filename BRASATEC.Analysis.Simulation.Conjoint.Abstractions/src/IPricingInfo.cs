/*
 * Pricing data held as a list of pricing tables, plus user-defined variables and flags that say
 * whether any table is incremental or refers to shares.
 */
using System.Collections.Generic;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions {
    public interface IPricingInfo: IList<PricingTable> {
        IUserVariableDictionary UserDefinedVariables { get; }
        bool HasIncrementalPricingTables { get;  }
        bool HasShareReferenceInTables { get; }
    }
}
