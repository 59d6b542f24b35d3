/*
 * Holds one result axis: its name attribute and the set structures read from it, which
 * Deserializer fills only with Tuples objects.
 */
using System.Collections.Generic;

namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public class Axis
    {
        public const string TagName = "Axis";
        public const string NameAttribute = "name";
        public Axis(string name, IEnumerable<ISetType> setTypes)
        {
            Name = name;
            SetTypes = setTypes;
        }
        public string Name { get; private set; }
        public IEnumerable<ISetType> SetTypes { get; private set; }
    }
}
