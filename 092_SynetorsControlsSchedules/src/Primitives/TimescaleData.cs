/*
 * Pairs one timescale with the manager that drives it. It exposes the timescale's visible bands as
 * a TimescaleBandData list built from both. Both constructor arguments are required, and the band
 * list is created once and returned unchanged on every read.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Schedules.Primitives
{
    internal class TimescaleData : Synetors.PropertyChangeNotifierExtended
    {
        private TimescaleManager _manager;
        private TimescaleBase _timescale;
        private TimescaleBandDataCollection _visibleBands;

        internal TimescaleData(TimescaleBase timescale, TimescaleManager manager)
        {
            CoreUtilities.ValidateNotNull(timescale);
            CoreUtilities.ValidateNotNull(manager);

            _timescale = timescale;
            _manager = manager;

            // Timescale has no setter, so this list stays tied to the VisibleBands of the
            // timescale given here for the object's whole life.
            _visibleBands = new TimescaleBandDataCollection(timescale.VisibleBands, manager);
        }

        internal TimescaleManager Manager
        {
            get { return _manager; }
        }

        public TimescaleBase Timescale
        {
            get { return _timescale; }
        }

        public System.Collections.Generic.IList<TimescaleBandData> VisibleBands
        {
            get { return _visibleBands; }
        }
    }
}
