// A stand-in for an analysis server's cube, written from the XMLA client's callers: a small cube
// that a test defines (dimensions with their member keys, measures, fact rows) and that the
// stand-in server answers discover and execute requests from.
using System.Collections.Generic;
using System.Linq;

namespace XmlaStandIn
{
    public class StandInCube
    {
        public StandInCube(string catalog, string name)
        {
            Catalog = catalog;
            Name = name;
            Dimensions = new Dictionary<string, List<string>>();
            Measures = new List<string>();
            Facts = new List<Dictionary<string, object>>();
        }

        public string Catalog { get; private set; }

        public string Name { get; private set; }

        /// <summary>Dimension name to the keys of its members (one hierarchy and level of the same name).</summary>
        public Dictionary<string, List<string>> Dimensions { get; private set; }

        public List<string> Measures { get; private set; }

        /// <summary>Each fact maps dimension names to member keys and measure names to values.</summary>
        public List<Dictionary<string, object>> Facts { get; private set; }

        public StandInCube Dimension(string name, params string[] keys)
        {
            Dimensions[name] = keys.ToList();
            return this;
        }

        public StandInCube Measure(string name)
        {
            Measures.Add(name);
            return this;
        }

        public StandInCube Fact(params object[] pairs)
        {
            var fact = new Dictionary<string, object>();
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                fact[(string)pairs[i]] = pairs[i + 1];
            }
            Facts.Add(fact);
            return this;
        }

        /// <summary>
        /// Sums a measure over the facts that match every member of the coordinate (dimension to
        /// key; an All member is left out of it). Null when no fact matches.
        /// </summary>
        public double? Aggregate(string measure, IDictionary<string, string> coordinate)
        {
            var matching = Facts.Where(f => coordinate.All(c => f.ContainsKey(c.Key) && (string)f[c.Key] == c.Value)).ToList();
            if (matching.Count == 0)
            {
                return null;
            }
            return matching.Sum(f => f.ContainsKey(measure) ? System.Convert.ToDouble(f[measure]) : 0);
        }
    }
}
