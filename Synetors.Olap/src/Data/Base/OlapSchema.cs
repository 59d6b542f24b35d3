/*
 * Holds the cubes of a schema: Cubes is built over a private list, which code in this assembly
 * reaches through CubesCollection.
 */
using System.Collections.Generic;

namespace Synetors.Olap.Data.Base
{
    public class OlapSchema : ISchema
    {
        readonly List<ICube> _cubes = new List<ICube>();
        public OlapSchema()
        {
            Cubes = new OlapElementCollection<ICube>(_cubes);
        }

        public OlapElementCollection<ICube> Cubes { get; private set; }
        internal List<ICube> CubesCollection { get { return _cubes; } }
    }
}
