/*
 * Holds option, variable and value triples, serializable with protobuf-net, and keeps at most one
 * triple per option and variable pair when entries go through AddOrReplace.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ProtoBuf;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    [ProtoContract]
    public class OptionVariableValueTuple
    {
        [ProtoMember(1)]
        public int Option { get; set; }

        [ProtoMember(2)]
        public int Variable { get; set; }

        [ProtoMember(3)]
        public double Value { get; set; }

        /// <summary>
        /// protobuf-net uses this parameterless constructor to create instances before it fills the
        /// members.
        /// </summary>
        public OptionVariableValueTuple() { }

        public OptionVariableValueTuple(int option, int variable, double value)
        {
            Option = option;
            Variable = variable;
            Value = value;
        }
    }

    public class OptionVariableValueTupleList : List<OptionVariableValueTuple>
    {
        /// <summary>
        /// Removes every triple with the same option and variable, then appends the new one. A
        /// replaced entry therefore moves to the end: adding (2, 5, 0.3) over (2, 5, 0.1) at
        /// position 0 leaves the new triple last.
        /// </summary>
        public void AddOrReplace(int option, int variable, double value)
        {
            if (this.Any(x => x.Option == option && x.Variable == variable))
            {
                RemoveAll(x => x.Option == option && x.Variable == variable);
            }
            Add(new OptionVariableValueTuple(option, variable, value));
        }
    }
}
