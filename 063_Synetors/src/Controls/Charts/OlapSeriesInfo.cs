/*
 * Describes one chart series: name, title, its axis cells as items source and the index of the
 * tuple it came from, filled only inside this assembly.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Charts
{
    public class OlapSeriesInfo
    {
        public string Name { get; internal set; }
        public string Title { get; internal set; }
        public List<OlapAxisCell> ItemsSource { get; internal set; }
        public int OriginalTupleIndex { get; internal set; }
    }
}
