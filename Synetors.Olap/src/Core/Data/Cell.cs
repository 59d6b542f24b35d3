/*
 * Describes one result cell by its ordinal and a dictionary of string properties, which the
 * constructor creates empty so it is never null at first.
 */
using System.Collections.Generic;

namespace Synetors.Olap.Core.Data
{
    internal class Cell
    {
        public Cell()
        {
            this.Properties = new Dictionary<string, string>();
        }

        public int CellOrdinal { get; set; }

        public Dictionary<string, string> Properties { get; set; }
    }
}
