/*
 * Records named events with optional string properties and numeric metrics, and exceptions, and
 * declares a Flush.
 */
using System;
using System.Collections.Generic;

namespace BRASATEC.Desktop.Application.Telemetry
{
    public interface ITelemetry
    {
        void TrackEvent(string key, IDictionary<string, string> properties = null, IDictionary<string, double> metrics = null);

        void TrackException(Exception ex);

        void Flush();
    }
}
