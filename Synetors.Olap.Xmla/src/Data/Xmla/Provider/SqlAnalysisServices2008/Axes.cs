/*
 * Holds the axes read from an XMLA multidimensional result as a sequence of Axis objects, with the
 * element name Deserializer looks them up by.
 */
using System.Collections.Generic;

namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public class Axes
    {
        public const string TagName = "Axes";
        public Axes(IEnumerable<Axis> axesCollection)
        {
            AxesCollection = axesCollection;
        }
        public IEnumerable<Axis> AxesCollection { get; private set; }
    }
}
