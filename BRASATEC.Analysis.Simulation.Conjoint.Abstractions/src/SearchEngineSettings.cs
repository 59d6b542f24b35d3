/*
 * Holds search engine options: result limits, sensitivity method and algorithm, grid and genetic
 * parameters, initial population choices, objectives with their limits and included static
 * options.
 */
using System;

using BRASATEC.Extensions.Core;
using BRASATEC.Shared.SpecializedCollections;
using BRASATEC.Data.XmlSerializers.Core;

using ICloneable = BRASATEC.Extensions.Core.ICloneable<BRASATEC.Analysis.Simulation.Conjoint.Abstractions.SearchEngineSettings>;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    public class SearchEngineSettings
    {
        public bool LimitResults { get; set; } = true;

        public int SetsToReport { get; set; } = 100;

        public SensitivityMethod SensitivityMethod { get; set; }
        public SearchAlgorithm SearchAlgorithm { get; set; }

        public int GridReplications { get; set; } = 10;

        public int MinGenerations { get; set; } = 5;
        public int MaxGenerations { get; set; } = 100;
        public int ConvergenceGenerations { get; set; } = 5;
        public Double ConvergenceImprovementPercent { get; set; } = .005;

        public int PopulationSize { get; set; } = 300;
        public double MutationRate { get; set; } = .5;
        public int RandomSeed { get; set; } = 1;

        public bool UseTargetedInitialPopulation = true;
        public bool UseCustomInitialPopulation = false;
        public MultiKeyDictionary<int, double>[] CustomInitialPopulation = null;

        public ObjectiveFunction[] Objectives { get; set; }
        public ObjectiveLimit[] ObjectiveLimits { get; set; }

        public string[] IncludedStaticOptions { get; set; }

        /// <summary>
        /// A new instance optimizes share by default, with one share limit that is not per unit.
        /// </summary>
        public SearchEngineSettings()
        {
            Objectives = new ObjectiveFunction[] { ObjectiveFunction.Share };
            ObjectiveLimits = new ObjectiveLimit[] {
                new ObjectiveLimit()
                { 
                    Objective = ObjectiveFunction.Share,
                    PerUnit = false
                } 
            };
        }

        public SearchEngineSettings Clone()
        {
            // Copies by writing to an XML string and reading it back. The clone holds only what
            // that serializer round-trips and gets freshly built arrays rather than the source's.
            return XmlSerializer<SearchEngineSettings>.ReadFromString(XmlSerializer<SearchEngineSettings>.WriteToString(this, ""), "");
        }
    }
}
