/*
 * Set structure combining several nested set structures as a cross product.
 */
using System.Collections.Generic;

namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public class CrossProduct : ISetType
    {
        public CrossProduct(IEnumerable<ISetType> setTypes)
        {
            SetTypes = setTypes;
        }

        public IEnumerable<ISetType> SetTypes { get; private set; }
    }
}
