/*
 * One tuple on an axis: the members read from its Member children, in document order.
 */
using System.Collections.Generic;

namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public class Tuple
    {
        public const string TagName = "Tuple";
        public Tuple(IEnumerable<Member> members)
        {
            Members = members;
        }
        public IEnumerable<Member> Members { get; private set; }
    }
}
