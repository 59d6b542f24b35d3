/*
 * Keeps a list of demographic variables and, for each respondent ID, a map from variable label to
 * that respondent's value as text, and keeps the two in step. Instances come only from the static
 * factories: CreateNew starts from a variable list, and CreateFromObject copies the variables and
 * respondent maps of another provider. AddVariable, RenameVariable and RemoveVariable change the
 * variable list and then walk every respondent map to add, move or drop the matching key.
 * Respondent maps are handed in and out as the same dictionary objects, so a caller's edits to a
 * returned map show up here too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Data;

namespace BRASATEC.Analysis.Simulation.Conjoint
{
    internal class BasicDemographicProvider : IDemographicProvider, IDemographicVariableInfo
    {
        // we use a static constructor when it is easier to understand
        // what something will be used for when it is named rather than
        // the parameters involved in its use.

        private List<DemographicVariable> variables = new List<DemographicVariable>();

        /// <summary>
        /// The outer key is the respondent ID; the inner key is a variable label and its value is
        /// that respondent's answer as text.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> respondents =
            new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// This constructor is private so that callers must go through CreateNew or
        /// CreateFromObject.
        /// </summary>
        private BasicDemographicProvider()
        {
        }

        public static BasicDemographicProvider CreateNew(IEnumerable<DemographicVariable> variables)
        {
            BasicDemographicProvider newprovider =
                new BasicDemographicProvider();

            // The setter calls ToList, which throws on null, so skipping a null list keeps the
            // empty starting list in place.
            if (variables != null)
            {
                newprovider.DemographicVariables = variables;
            }

            return newprovider;
        }

        public static BasicDemographicProvider CreateFromObject(IDemographicProvider provider)
        {
            BasicDemographicProvider newprovider = new BasicDemographicProvider();
            // This goes through the setter, so the source's variables are copied into a new list
            // owned by this provider.
            newprovider.DemographicVariables = provider.DemographicVariables;
            foreach (string respondentid in provider.RespondentIDs)
            {
                Dictionary<string, string> demographics = provider.GetRespondent(respondentid);
                // Each respondent map is stored as the source returns it and is not copied here.
                newprovider.SetRespondent(respondentid, demographics);
            }
            return newprovider;
        }

        public IEnumerable<DemographicVariable> DemographicVariables
        {
            get
            {
                return variables;
            }

            set
            {
                // Copying into a new list means later changes to the caller's sequence do not
                // reach this provider.
                variables = value.ToList();
            }
        }

        public DemographicVariable this[string label]
        {
            get
            {
                // If labels repeat, the first match is returned; an unknown label gives null.
                return variables.Where(v => v.Label == label).FirstOrDefault();
            }

            set
            {
                int index = variables.IndexOf(v => v.Label == label);

                // An unknown label is ignored, so this setter only replaces a variable and never
                // adds one.
                if (index > -1)
                {
                    variables[index] = value;
                }
            }
        }

        public void RenameVariable(string oldlabel, string newlabel)
        {
            int index = variables.IndexOf(v => v.Label == oldlabel);

            if (index > -1)
            {
                variables[index].Label = newlabel;

                foreach (string id in respondents.Keys)
                {
                    if (respondents[id].ContainsKey(oldlabel))
                    {
                        // The value is copied before the old key is removed so it is not lost;
                        // respondents without the old key are left unchanged.
                        respondents[id][newlabel] = respondents[id][oldlabel];
                        respondents[id].Remove(oldlabel);
                    }
                }
            }
        }

        public void AddVariable(DemographicVariable variable)
        {
            variables.Add(variable);

            foreach (string id in respondents.Keys)
            {
                // Only respondents already present get an empty value for the new label, which
                // overwrites any value already stored under it; respondents set later get nothing.
                respondents[id][variable.Label] = string.Empty;
            }
        }

        public void RemoveVariable(string label)
        {
            int index = variables.IndexOf(v => v.Label == label);

            if (index > -1)
            {
                variables.RemoveAt(index);

                foreach (string id in respondents.Keys)
                {
                    if (respondents[id].ContainsKey(label))
                    {
                        respondents[id].Remove(label);
                    }
                }
            }
        }

        public IEnumerable<string> RespondentIDs
        {
            get { return respondents.Keys; }
        }

        public Dictionary<string, string> GetRespondent(string id)
        {
            if (respondents.ContainsKey(id))
            {
                // This returns the stored dictionary itself rather than a copy; an unknown ID
                // gives null.
                return respondents[id];
            }

            return null;
        }

        public void SetRespondent(string id, Dictionary<string, string> demographics)
        {
            // This adds or replaces the map without checking its keys against the variable list.
            respondents[id] = demographics;
        }

        public void RenameRespondent(string oldid, string newid)
        {
            // Build a new dictionary so the order of the respondents doesn't change
            Dictionary<string, Dictionary<string, string>> newdictionary =
                new Dictionary<string, Dictionary<string, string>>();

            foreach (string id in respondents.Keys)
            {
                // If oldid is not present, the rebuilt dictionary holds the same entries as
                // before.
                if (id == oldid)
                {
                    newdictionary[newid] = respondents[id];
                }
                else
                {
                    newdictionary[id] = respondents[id];
                }
            }

            respondents = newdictionary;
        }

        public void RemoveRespondent(string id)
        {
            // An unknown ID is ignored.
            if (respondents.ContainsKey(id))
            {
                respondents.Remove(id);
            }
        }
    }
}
