/*
 * Maps netted-share names to the option indexes they group, can be built from any dictionary, and
 * finds the group that holds a given option index.
 */
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    internal class DefaultNettedShareInfo : Dictionary<string, int[]>, INettedShareInfo
    {
        /// <summary>
        /// Returns the first key, in enumeration order, whose array contains idx, or null when no
        /// group does.
        /// </summary>
        public string GetNettedShareFromOptionIndex(int idx)
        {
            foreach (string nettedShare in Keys)
            {
                if (this[nettedShare].Contains(idx))
                {
                    return nettedShare;
                }
            }
            return null;
        }

        public static DefaultNettedShareInfo FromDictionary(IDictionary<string, int[]> keyvaluepairs)
        {
            var info = new DefaultNettedShareInfo();
            // A null source gives an empty instance.
            if (keyvaluepairs != null)
            {
                foreach (string key in keyvaluepairs.Keys)
                {
                    info[key] = keyvaluepairs[key];
                }
            }
            return info;
        }
    }
}
