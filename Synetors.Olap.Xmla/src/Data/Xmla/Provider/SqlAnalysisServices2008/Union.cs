/*
 * Set structure combining several nested set structures as a union.
 */
using System.Collections.Generic;

namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public class Union : ISetType
    {
        public Union(IEnumerable<ISetType> setTypes)
        {
            SetTypes = setTypes;
        }
        public IEnumerable<ISetType> SetTypes { get; private set; }
    }
}
