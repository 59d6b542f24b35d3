/*
 * Maps each objective function to a value and error pair. Add writes through the indexer, so
 * adding the same function twice replaces the earlier pair rather than throwing.
 */
using BRASATEC.Extensions.Comparers;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ProtoBuf;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    [ProtoContract]
    public class ObjectivesResultItem : Dictionary<ObjectiveFunction, ValueErrorPair>
    {
        public void Add(ObjectiveFunction func, double value, double error)
        {
            base[func] = new ValueErrorPair { Value = value, Error = error };
        }
    }
}
