using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using System.Diagnostics.CodeAnalysis;
using ProtoBuf;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    /// <summary>
    /// Class containing the ID and shares data for an individual.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    [ProtoContract]
    internal class IndividualShareInfo
    {
        /// <summary>
        /// Protobuf tags fix the serialized layout. Renumbering them breaks reading data written
        /// earlier.
        /// </summary>
        [ProtoMember(1)]
        public string ID { get; set; }

        [ProtoMember(2)]
        public bool[] SegmentMembership { get; set; }

        [ProtoMember(3)]
        public double[] Shares { get; set; }
    }
}
