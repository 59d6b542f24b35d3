using System;
using System.IO;
using System.Linq;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    /// <summary>
    /// Static configuration for controlling Conjoint behaviors that are not production ready.
    /// </summary>
    /// <remarks>
    /// Please use upper camel-casing when naming these settings
    /// </remarks>
    public static class ExperimentalOptions
    {
        /// <summary>
        /// indicates whether simulation should use incremental pricing, if avaliable.
        /// </summary>
        /// <remarks><c>false</c> if not specified</remarks>
        public static bool UseIncrementalPricingInSimulation { get; private set; }

        /// <summary>
        /// indicates whether sensitvities should use incremental pricing, if avaliable.
        /// </summary>
        /// <remarks><c>false</c> if not specified</remarks>
        public static bool UseIncrementalPricingInSensitivity { get; private set; }

        /// <summary>
        /// reads a text file and parses all the settings. If the file contains 
        /// and invalid or corrupted data, all setting will resolve to <c>false</c>.
        /// </summary>
        /// <param name="file">file to read</param>
        public static void Read(string file)
        {
            // Any failure, whether I/O, a bad line or an unparseable boolean, resets both flags to
            // false, even ones set by earlier lines.
            try
            {
                // A missing file leaves the current values unchanged, so earlier reads persist.
                if (File.Exists(file))
                {
                    string[] lines = File.ReadAllLines(file);

                    foreach (var line in lines)
                    {
                        // Colons, spaces and tabs all separate tokens, so "Name: true" and "Name
                        // true" both split into two tokens.
                        var entry = line.Tokenize(':', ' ', '\t').AsArray();

                        // Every line must split into exactly two tokens; a blank line or extra
                        // words reject the whole file.
                        if (entry.Count() != 2)
                            throw new Exception("The file format is incorrect.");

                        // Names match without regard to case. Unknown names are skipped without an
                        // error.
                        if (string.Compare(entry[0], "UseIncrementalPricingInSimulation", true) == 0)
                            UseIncrementalPricingInSimulation = Convert.ToBoolean(entry[1]);

                        if (string.Compare(entry[0], "UseIncrementalPricingInSensitivity", true) == 0)
                            UseIncrementalPricingInSensitivity = Convert.ToBoolean(entry[1]);
                    }
                }
            }
            catch
            {
                UseIncrementalPricingInSimulation = false;
                UseIncrementalPricingInSensitivity = false;
            }
        }
    }
}
