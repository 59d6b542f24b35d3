/*
 * Set structure holding a flat list of members.
 */
using System.Collections.Generic;

namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public class Members : ISetType
    {
        public Members(IEnumerable<Member> members)
        {
            Children = members;
        }

        public IEnumerable<Member> Children { get; private set; }
    }
}
