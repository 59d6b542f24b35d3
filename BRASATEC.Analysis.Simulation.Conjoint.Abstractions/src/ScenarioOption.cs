/*
 * Holds a labeled scenario option as an array of variable strings, created with all entries empty
 * and cloned with its own array.
 */
using System;
using System.Xml.Serialization;

using ICloneable = BRASATEC.Extensions.Core.ICloneable<BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ScenarioOption>;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    public class ScenarioOption
    {
        public String Label { get; set; }

        /// <summary>
        /// Each entry is serialized as a separate Variable element without a wrapping element.
        /// </summary>
        [XmlElement("Variable")]
        public String[] Variables { get; set; }

        public String this[Int32 idx]
        {
            get { return Variables[idx]; }
            set { Variables[idx] = value; }
        }

        public static ScenarioOption Create(Int32 iNumVariables)
        {
            // Filling with empty strings leaves no null entry; a count of 0 gives an empty array.
            ScenarioOption option = new ScenarioOption { Variables = new String[iNumVariables] };
            for (Int32 i = 0; i < iNumVariables;i++ )
            {
                option.Variables[i] = String.Empty;
            }
            return option;
        }

        public ScenarioOption Clone()
        {
            return new ScenarioOption
            {
                Label = this.Label,
                Variables = this.Variables == null ? null : (String[])this.Variables.Clone()
            };
        }
    }
}
