/*
 * Sends usage events and exceptions to Application Insights through one TelemetryClient, which the
 * constructor builds with session, hashed user, version and OS context. Nothing is sent unless
 * Enabled is true, and event names get ProductId as a prefix. Exceptions are flushed right away,
 * while events wait in the in-memory channel until Flush or Dispose runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.Channel;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;


namespace BRASATEC.Desktop.Application.Telemetry
{
    public class Telemetry : ITelemetry, IDisposable
    {
        private const string TelemetryKey = "YOUR-INSTRUMENTATION-KEY";
        private readonly TelemetryClient _telemetryClient;

        public Telemetry()
        {
            // DeveloperMode is on only while a debugger is attached.
            var client = new TelemetryClient(new TelemetryConfiguration
            {
                InstrumentationKey = TelemetryKey,
                TelemetryChannel = new InMemoryChannel { DeveloperMode = Debugger.IsAttached }
            });
            // Reports the version of the entry assembly, not of this library.
            client.Context.Component.Version =
                Assembly.GetEntryAssembly().GetName().Version.ToString();
            // Each Telemetry instance gets a new session id.
            client.Context.Session.Id = Guid.NewGuid().ToString();
            // User id is the MD5 hex of user name and machine name joined by "|", so the same
            // account on the same machine gets the same id in every run.
            client.Context.User.Id = MD5Hash.ComputeHash(Environment.UserName, Environment.MachineName);
            client.Context.Location.Ip = "0.0.0.0";
            client.Context.Cloud.RoleInstance = String.Empty;
            client.Context.Cloud.RoleName = String.Empty;
            client.Context.Device.OperatingSystem = Environment.OSVersion.ToString();
            _telemetryClient = client;
        }


        public string ProductId { get; set; }
        public bool Enabled { get; set; }

        #region ITelemetry Members


        /// <summary>
        /// Track an event, by the product identified.
        /// </summary>
        /// <param name="key">The name of the event.</param>
        /// <param name="properties">Properties that represent the event's state, such as a product version.</param>
        /// <param name="metrics">Metrics or quantitative statistics associated with the event</param>
        public void TrackEvent(string key, IDictionary<string, string> properties = null, 
            IDictionary<string, double> metrics = null)
        {
            // With ProductId "App" and key "Start", the event is sent as "App:Start"; a null
            // ProductId gives ":Start".
            if (Enabled)
                _telemetryClient.TrackEvent(ProductId + ":" + key, properties, metrics);
        }

        public void TrackException(Exception ex)
        {
            if (ex != null && Enabled)
            {
                var te = new ExceptionTelemetry(ex);
                _telemetryClient.TrackException(te);
                // Flushes at once, so the exception goes out without waiting for the channel's own
                // send schedule.
                Flush();
            }
        }

        /// <summary>
        /// Sends all unsent operational and exception telemetry.
        /// </summary>
        public void Flush()
        {
            _telemetryClient.Flush();
        }

        #endregion


        #region IDisposable Members

        // Flush the telemetry.
        public void Dispose()
        {
            // Dispose only flushes pending telemetry; nothing else is released.
            Flush();
        }

        #endregion
    }
}
