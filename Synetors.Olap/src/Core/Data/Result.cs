/*
 * Holds a query result: an empty flag, its axes, its cells and the source XML text.
 */
using System.Collections.Generic;

namespace Synetors.Olap.Core.Data
{
    internal class Result
    {
        public bool IsEmpty { get; set; }

        public IList<Axis> Axes { get; set; }

        public IList<Cell> Cells { get; set; }

        public string SourceXml { get; set; }
    }
}
