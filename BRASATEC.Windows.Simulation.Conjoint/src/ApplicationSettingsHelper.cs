/*
 * Reads, writes and renames string entries in SimulatorApp.AppSettings.AdditionalSettings, so all
 * callers share one global settings store rather than keeping their own copies.
 */
using System;
using System.Collections.Generic;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    [Obsolete("FUTURE: This should be saved in the project")]
    static class ApplicationSettingsHelper
    {
        public static void AddOrUpdate(string key, string value)
        {
            // Index assignment inserts the key if it is new and overwrites the value if it already
            // exists.
            SimulatorApp.AppSettings.AdditionalSettings[key] = value;
        }

        public static void Rename(string oldkey, string newkey)
        {
            if (SimulatorApp.AppSettings.AdditionalSettings.ContainsKey(oldkey))
            {
                // The value is copied under the new key before the old key is removed; if oldkey
                // is absent, the call does nothing.
                SimulatorApp.AppSettings.AdditionalSettings.Add(newkey, SimulatorApp.AppSettings.AdditionalSettings[oldkey]);
                SimulatorApp.AppSettings.AdditionalSettings.Remove(oldkey);
            }
        }

        public static string Get(string key, string defaultvalue)
        {
            if (SimulatorApp.AppSettings.AdditionalSettings.ContainsKey(key))
            {
                return SimulatorApp.AppSettings.AdditionalSettings[key];
            }
            else
            {
                return defaultvalue;
            }
        }
    }
}
