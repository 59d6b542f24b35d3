using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    /// <summary>
    /// Manages all of the constraints that inform the execution of the simulator.  This would include alternative specific
    /// rules, keyword exclusions(join keys, quals including inverted filters?), when adding alternatives at least, since otherwise
    /// there is no need to explicitly model a prohibition.
    /// </summary>
    public class CPDesignConstraintsManager
    {
        private readonly List<BRASATEC.Analysis.Simulation.Conjoint.Abstractions.AlternativeSpecificRule> _altspecrules =
            new List<BRASATEC.Analysis.Simulation.Conjoint.Abstractions.AlternativeSpecificRule>();

        /// <summary>
        /// Maps an attribute index to its position in the level-index array passed to HideRow;
        /// position i holds participatingatts[i].
        /// </summary>
        private readonly Dictionary<int, int> _indexlookup = new Dictionary<int, int>();
        private int[] _participatingatts;
        private int[] _conditionalatts;

        /// <summary>
        /// Level index 0 means the attribute has no level in the row, so real levels start at 1.
        /// </summary>
        private const int NA = 0;

        /// <summary>
        /// Represents functionality that hides a row from the design. Returns true if there is an alt spec error.
        /// </summary>
        /// <param name="levelindices"></param>
        /// <returns>Returns true if it should hide the row.</returns>
        public delegate bool HideRowHandler(int[] levelindices);

        /// <summary>
        /// Swapped for HideRowImpl by Create only when at least one alternative-specific rule
        /// exists; otherwise the default hides any row with a missing level.
        /// </summary>
        public HideRowHandler HideRow;

        private CPDesignConstraintsManager()
        {
            // by default a row is hidden whenever any attribute has no level
            this.HideRow = levelindices => levelindices.Any(x => x == NA);
        }

        /// <summary>
        /// Initializes the object from an IConjointExerciseSimulationInfo
        /// </summary>
        /// <param name="exercise"></param>
        /// <returns></returns>
        public static CPDesignConstraintsManager Create(BRASATEC.Analysis.Simulation.Conjoint.Abstractions.IConjointExerciseSimulationInfo exercise, int[] participatingatts)
        {
            var newobj = new CPDesignConstraintsManager();

            if (exercise.ReadOnlyDesignConstraintInfo != null && exercise.ReadOnlyDesignConstraintInfo.AlternativeSpecificRuleInfo != null)
            {
                // Read-only and editable rules are merged, so a rule present in both lists is
                // checked twice; that changes nothing in the result.
                newobj._altspecrules.AddRange(exercise.ReadOnlyDesignConstraintInfo.AlternativeSpecificRuleInfo);
            }
            if (exercise.DesignConstraintInfo != null && exercise.DesignConstraintInfo.AlternativeSpecificRuleInfo != null)
            {
                newobj._altspecrules.AddRange(exercise.DesignConstraintInfo.AlternativeSpecificRuleInfo);
            }

            if (newobj._altspecrules.Any())
            {
                newobj.HideRow = newobj.HideRowImpl;
                // Kept by reference, so the caller must not change the array while this manager is
                // in use.
                newobj._participatingatts = participatingatts;
                for (int i = 0; i < participatingatts.Length; ++i)
                {
                    // A duplicate attribute in participatingatts keeps only its last position.
                    newobj._indexlookup[participatingatts[i]] = i;
                }
                var conditionalatts = new HashSet<int>();
                foreach (var altspec in newobj._altspecrules.AsEnumerable())
                {
                    // altspec atts are off by one because they are 1 instead of 0 indexed
                    foreach (var atts in altspec.ConditionalAttsByLevel.Values.AsEnumerable())
                    {
                        conditionalatts.AddRange(atts);
                    }
                }
                // Rule attributes are 1-based; subtracting 1 matches the 0-based participating
                // attributes. For example, rule attribute 3 becomes 2.
                newobj._conditionalatts = conditionalatts.Select(x => x - 1).OrderBy(x => x).ToArray();
            }
            return newobj;
        }

        /// <summary>
        /// A missing level is allowed only when some rule makes the attribute conditional and no
        /// listed primary level is selected. A present level on a conditional attribute needs at
        /// least one of those primary levels. Throws KeyNotFoundException if levelindices is
        /// shorter than the participating list or a primary attribute is absent from the lookup.
        /// </summary>
        private bool HideRowImpl(int[] levelindices)
        {
            // we need to check the array condition when only some of the attributes have values
            foreach (var att in _participatingatts)
            {
                if (levelindices[_indexlookup[att]] == NA)
                {
                    // if this attribute isn't conditional we can hide the row right away
                    if (!_conditionalatts.Contains(att))
                    {
                        return true;
                    }
                    var conditions = new List<Tuple<int, int>>();
                    foreach (var altspec in _altspecrules)
                    {
                        // Rules whose primary attribute is not in this simulation are ignored, so
                        // they neither allow nor require a level here.
                        if (_participatingatts.Contains(altspec.PrimaryAttribute - 1))
                        {
                            foreach (var level in altspec.ConditionalAttsByLevel)
                            {
                                if (level.Value.Contains(att + 1))
                                {
                                    // conditions are stored as tuples of (att, level indices)
                                    conditions.Add(new Tuple<int, int>(altspec.PrimaryAttribute - 1, level.Key));
                                }
                            }
                        }
                    }
                    // A conditional attribute whose rules all have primaries outside the
                    // participating set may be left empty.
                    if (conditions.Any())
                    {
                        // The attribute is missing while a primary level that turns it on is
                        // selected, so the row is hidden.
                        if (conditions.Any(p => levelindices[_indexlookup[p.Item1]] == p.Item2))
                        {
                            return true;
                        }                        
                    }
                }
                else
                {
                    if (!_conditionalatts.Contains(att))
                    {
                        continue;
                    }
                    var conditions = new List<Tuple<int, int>>();
                    foreach (var altspec in _altspecrules)
                    {
                        if (_participatingatts.Contains(altspec.PrimaryAttribute - 1))
                        {
                            foreach (var level in altspec.ConditionalAttsByLevel)
                            {
                                if (level.Value.Contains(att + 1))
                                {
                                    // conditions are stored as tuples of (att, level indices)
                                    conditions.Add(new Tuple<int, int>(altspec.PrimaryAttribute - 1, level.Key));
                                }
                            }
                        }
                    }
                    if (conditions.Any())
                    {
                        // The attribute has a level but no primary level that enables it is
                        // selected, so the row is hidden. With no conditions, the row is kept.
                        if (conditions.All(p => levelindices[_indexlookup[p.Item1]] != p.Item2))
                        {
                            return true;
                        }                        
                    }

                }
            }
            return false;
        }
    }
}
