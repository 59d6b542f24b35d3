/*
 * Set structure listing tuples; it is the only set type Deserializer builds from an Axis element.
 */
using System.Collections.Generic;

namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public class Tuples : ISetType
    {
        public const string TagName = "Tuples";
        public Tuples(IEnumerable<Tuple> tuples)
        {
            Children = tuples;
        }

        public IEnumerable<Tuple> Children { get; private set; }
    }
}
