/*
 * Checks and enforces design constraints on simulated option sets. Each option is a row of
 * attribute values, and double.Epsilon marks an attribute as N/A. The public constructor merges
 * the read-only and editable alternative-specific rules and prohibited combinations from the
 * exercise. It then replaces the no-op delegates set by the private constructor with real checks,
 * but only for the kinds of constraint that are present. Every check first runs the rows through
 * conditional price adjustment and level coding in ToOptionCodes, then compares the codes with
 * 1-based rule attributes and levels. ApplyAlternativeSpecificRules also records each resulting
 * option set in a lock-guarded cache, so repeated sets can be detected until ClearCachedOptionSets
 * is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Analysis.Mathematics;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.VariableCoding.Core;
using BRASATEC.Extensions.Comparers;
using BRASATEC.Data.Conjoint.Attributes.Core.Extensions;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    internal class DesignConstraintsManager
    {
        /// <summary>
        /// Option sets are passed as one row per option, with columns in attribute table order and
        /// double.Epsilon as the N/A marker; the HasViolations handlers return one result for the
        /// whole set, and the FindViolators handlers return row indexes.
        /// </summary>
        public delegate DesignConstraintViolationResult HasViolationsHandler(params double[][] optionvalues);
        public delegate IEnumerable<int> FindViolatorsHandler(params double[][] optionvalues);
        private delegate void ConditionalPriceHandler(ref double[] variablevalues);
        /// <summary>
        /// May change values in the given rows in place; returns true only when the resulting set
        /// was not already in the cache.
        /// </summary>
        public delegate bool ApplyModificationHandler(ref double[][] optionvalues);
        /// <summary>
        /// Supplies the column count and the level values used for coding; rule attribute numbers
        /// index it after subtracting one.
        /// </summary>
        private readonly IAttributeTable _attributeTable;
        // codes attribute values after adjusting for conditional price; N/A values are left as they are
        private double[][] ToOptionCodes(double[][] optionValues)
        {
            double[][] codedOpts = optionValues.Copy();
            for (int i = 0; i < codedOpts.RowCount(); i++)
            {
                // Replaces price columns in place; this is a no-op delegate unless the conditional
                // price coder reported info, and it runs before coding so that a conditional price
                // is coded from its adjusted value.
                _adjustForConditionalPrice(ref codedOpts[i]);
                for (int j = 0; j < _attributeTable.Count; j++)
                {
                    // Only columns up to the attribute table's count are coded, and N/A cells keep
                    // double.Epsilon so later checks can still tell them apart from coded levels.
                    if (codedOpts[i][j] != double.Epsilon)
                    {
                        codedOpts[i][j] = ValueCodeMapping.ToCode(codedOpts[i][j], _attributeTable[j].GetLevelValues());
                    }
                }
            }
            return codedOpts;
        }

        /// <summary>
        /// Rule level meaning the attribute must be N/A.
        /// </summary>
        private const int NA = 0;
        /// <summary>
        /// Rule level meaning the attribute may be at any level but must not be N/A, as
        /// IsConceptHit checks.
        /// </summary>
        private const int AllLevels = -1;
        public bool ExcludeProhibitionsFromSearch { get; private set; } = true;


        /// <summary>
        /// Installs pass-through behaviour: no violations, no violators, and an apply step that
        /// only records the set in the cache and reports whether it was new. The public constructor
        /// overrides only the delegates whose kind of constraint exists.
        /// </summary>
        private DesignConstraintsManager()
        {
            ViolatesAltSpecRules = (options) => new DesignConstraintViolationResult();
            FindAltSpecViolators = (options) => new int[0];
            IsProhibited = (options) => new DesignConstraintViolationResult();
            AnyProhibited = (options) => new int[0];
            ApplyAlternativeSpecificRules = (ref double[][] options) =>
            {
                lock (_cachedOptionSetLock)
                {
                    return _cachedOptionSets.Add(options);
                }
            };
        }

        /// <summary>
        /// Read-only constraint info is added before editable info, and a null section is skipped.
        /// Passing attributeTable replaces the exercise's own table for coding and for rule
        /// lookups.
        /// </summary>
        public DesignConstraintsManager(IConjointExerciseSimulationInfo exercise, IAttributeTable attributeTable = null) : this()
        {
            _attributeTable = attributeTable ?? exercise.AttributeInfo;
            ExcludeProhibitionsFromSearch = exercise.AdditionalSettings.GetValueAsType<bool>("ExcludeProhibitionsFromSearch", true);

            _conditionalPriceCoder = new ConditionalPriceCoder(_attributeTable, new ConditionalPriceInfo[] { exercise.ReadOnlyConditionalPriceInfo, exercise.ConditionalPriceInfo });
            if (_conditionalPriceCoder.HasInfo)
            {
                // Swapped in only when there is conditional price info, so exercises without it
                // skip the per-row work.
                _adjustForConditionalPrice = HandleConditionalPrice;
            }

            if (exercise.ReadOnlyDesignConstraintInfo != null)
            {
                if (exercise.ReadOnlyDesignConstraintInfo.AlternativeSpecificRuleInfo != null)
                {
                    _alternativeSpecificRules.AddRange(exercise.ReadOnlyDesignConstraintInfo.AlternativeSpecificRuleInfo);
                }

                if (exercise.ReadOnlyDesignConstraintInfo.ProhibitionInfo != null)
                {
                    _prohibitedCombinations.AddRange(exercise.ReadOnlyDesignConstraintInfo.ProhibitionInfo);
                }
            }

            if (exercise.DesignConstraintInfo != null)
            {
                if (exercise.DesignConstraintInfo.AlternativeSpecificRuleInfo != null)
                {
                    _alternativeSpecificRules.AddRange(exercise.DesignConstraintInfo.AlternativeSpecificRuleInfo);
                }

                if (exercise.DesignConstraintInfo.ProhibitionInfo != null)
                {
                    _prohibitedCombinations.AddRange(exercise.DesignConstraintInfo.ProhibitionInfo);
                }
            }

            // Handle alternative spec exceptions.
            if (_alternativeSpecificRules.Any())
            {
                ViolatesAltSpecRules = ViolatesAltSpecRulesImpl;
                FindAltSpecViolators = FindAltSpecViolatorsImpl;
                ApplyAlternativeSpecificRules = ApplyAlternativeSpecificRulesImpl;
                _allConditionalAttributes = new SortedSet<int>();
                foreach (var alternativeSpecificRule in _alternativeSpecificRules)
                {
                    foreach (var levelValue in alternativeSpecificRule.ConditionalAttsByLevel.Keys)
                    {
                        foreach (var cond in alternativeSpecificRule.ConditionalAttsByLevel[levelValue])
                        {
                            // Converted to 0-based column indexes; the sorted set removes
                            // duplicates when several rules or levels name the same attribute, and
                            // its ascending order fixes the order in which the checks visit
                            // attributes.
                            _allConditionalAttributes.Add(cond - 1);
                        }
                    }
                }

                // Decorate input with attribute level value.
                List<Tuple<int, double, int>> sortList = new List<Tuple<int, double, int>>();
                foreach (var alternativeSpecificRule in _alternativeSpecificRules)
                {
                    int primAttr = alternativeSpecificRule.PrimaryAttribute - 1;
                    foreach (var levelValue in alternativeSpecificRule.ConditionalAttsByLevel.Keys)
                    {
                        // Note that the level used in the decorated list is the actual value from TheAttributeTable 
                        // rather than its 1-based index.
                        double levelVal = _attributeTable[primAttr][levelValue-1].Value;
                        foreach (var cond in alternativeSpecificRule.ConditionalAttsByLevel[levelValue])
                        {
                            sortList.Add(new Tuple<int, double, int>(primAttr, levelVal, cond - 1));
                        }
                    }
                }

                // Sort items
                List<Tuple<int, double, int>> sortedBy = new List<Tuple<int, double, int>>();
                // Repeatedly moves out every primary attribute that no remaining tuple names as
                // conditional. Example: attribute 1 controlling 2 and attribute 2 controlling 3
                // gives tuples (0,v,1) and (1,w,2); primary 0 is moved, which frees primary 1 in
                // the same pass. If 1 controls 2 and 2 controls 1, neither can move, the count
                // stays the same and the exception is thrown.
                while (sortList.Any())
                {
                    int count = sortList.Count();
                    // If at any point we go through the loop once and nothing gets sorted we have a circular reference.
                    foreach (var primAttIdx in sortList.Select(t => t.Item1).Distinct().OrderBy(x => x))
                    {
                        // The keys come from an OrderBy that buffers them before the first step,
                        // so removing tuples inside this loop does not break the enumeration, and
                        // this Any check already sees removals made earlier in the same pass.
                        if (!sortList.Any(t => t.Item3 == primAttIdx))
                        {
                            sortedBy.AddRange(sortList.Where(t => t.Item1 == primAttIdx));
                            sortList.RemoveAll(t => t.Item1 == primAttIdx);
                        }
                    }

                    if (sortList.Count() == count)
                    {
                        throw new Exception("The alternative-specific rules contain a circular reference.");
                    }
                }
            }

            // Handle prohibitions.
            if (_prohibitedCombinations.Any())
            {
                // Duplicates are removed using ProhibitedCombination as the equality comparer, so
                // each distinct restriction is checked once.
                _prohibitedCombinations = _prohibitedCombinations.Distinct(new ProhibitedCombination()).ToList();
                IsProhibited = IsProhibitedImpl;
                AnyProhibited = AnyProhibitedImpl;
            }
        }

        public bool HasAlternativeSpecificRules
        {
            get
            {
                return _alternativeSpecificRules.Any();
            }
        }

        /// <summary>
        /// For each row, and each conditional attribute in ascending index order, a set value must
        /// be covered by a rule whose primary attribute in that row has a level listing it;
        /// otherwise Prohibited is returned. An N/A value that some rule would require gives a
        /// Warning instead. The first finding is returned, so a Warning can come back before a
        /// Prohibited case in a later row or attribute is reached.
        /// </summary>
        private DesignConstraintViolationResult ViolatesAltSpecRulesImpl(double[][] optionValues)
        {
            double[][] codedOpts = ToOptionCodes(optionValues);

            for (int theRunIndex = 0; theRunIndex < codedOpts.RowCount(); theRunIndex++)
            {
                double[] codedRow = codedOpts[theRunIndex];
                foreach (var conditionalAttIndex in _allConditionalAttributes)
                {
                    if (codedRow[conditionalAttIndex] != double.Epsilon)
                    {
                        // scan the rules to see if this condition is covered as we found a value in the N/A part
                        var hasException = false;

                        foreach (var alternativeSpecificRule in _alternativeSpecificRules)
                        {
                            int primAttr = alternativeSpecificRule.PrimaryAttribute - 1;
                            foreach (var kvPair in alternativeSpecificRule.ConditionalAttsByLevel)
                            {
                                if (kvPair.Value.Contains(conditionalAttIndex + 1))
                                {
                                    // The coded primary value is compared directly with the rule's
                                    // level key, the same key the constructor uses as a 1-based
                                    // level index.
                                    if (codedRow[primAttr] == kvPair.Key)
                                    {
                                        hasException = true;
                                        break;
                                    }
                                }
                            }

                            if (hasException)
                            {
                                break;
                            }
                        }

                        if (!hasException)
                        {
                            return new DesignConstraintViolationResult(DesignConstraintViolationResultStatus.Prohibited, null);
                        }
                    }
                    else
                    {
                        // The cell is N/A here; it counts only if the row's primary level under
                        // some rule lists this attribute as conditional.
                        var shouldHaveException = false;
                        foreach (var alternativeSpecificRule in _alternativeSpecificRules)
                        {
                            int primAttr = alternativeSpecificRule.PrimaryAttribute - 1;
                            foreach (var kvPair in alternativeSpecificRule.ConditionalAttsByLevel)
                            {
                                if (kvPair.Value.Contains(conditionalAttIndex + 1))
                                {
                                    if (codedRow[primAttr] == kvPair.Key)
                                    {
                                        shouldHaveException = true;
                                        break;
                                    }
                                }
                            }

                            if (shouldHaveException)
                            {
                                break;
                            }
                        }
                        
                        if (shouldHaveException)
                        {
                            return new DesignConstraintViolationResult(DesignConstraintViolationResultStatus.Warning, "A field has been marked N/A which would normally be set to a specific level due to alternative-specific rules.");
                        }

                    }

                }
            }

            return new DesignConstraintViolationResult(DesignConstraintViolationResultStatus.NotProhibited, null);
        }

        /// <summary>
        /// Empties the duplicate cache, so later calls to ApplyAlternativeSpecificRules treat every
        /// set as new again.
        /// </summary>
        public void ClearCachedOptionSets()
        {
            lock (_cachedOptionSetLock)
            {
                _cachedOptionSets.Clear();
            }
        }

        /// <summary>
        /// Returns ascending indexes of rows where a conditional attribute has a value that no rule
        /// covers at the row's primary level. Unlike ViolatesAltSpecRulesImpl it ignores N/A cells
        /// that a rule would require, and it builds its own conditional attribute set instead of
        /// reading _allConditionalAttributes.
        /// </summary>
        private IEnumerable<int> FindAltSpecViolatorsImpl(double[][] options)
        {
            double[][] codedOpts = ToOptionCodes(options);
            List<int> violators = new List<int>();
            SortedSet<int> conditionalAttIndex = new SortedSet<int>();
            foreach (var alternativeSpecificRule in _alternativeSpecificRules)
            {
                foreach (var kvPair in alternativeSpecificRule.ConditionalAttsByLevel)
                {
                    foreach (var cond in alternativeSpecificRule.ConditionalAttsByLevel[kvPair.Key])
                    {
                        conditionalAttIndex.Add(cond - 1);
                    }
                }

            }

            for (int theRunIndex = 0; theRunIndex < codedOpts.RowCount(); theRunIndex++)
            {
                double[] codedRow = codedOpts[theRunIndex];
                foreach (var condAttIdx in conditionalAttIndex)
                {
                    if (codedRow[condAttIdx] != double.Epsilon)
                    {
                        //Now see if this condition is covered
                        var hasException = false;

                        foreach (var alternativeSpecificRule in _alternativeSpecificRules)
                        {
                            int primAttr = alternativeSpecificRule.PrimaryAttribute - 1;
                            foreach (var kvPair in alternativeSpecificRule.ConditionalAttsByLevel)
                            {
                                if (kvPair.Value.Contains(condAttIdx + 1))
                                {
                                    if (codedRow[primAttr] == kvPair.Key)
                                    {
                                        hasException = true;
                                    }
                                }
                            }
                        }

                        if (!hasException)
                        {
                            violators.Add(theRunIndex);
                            // One uncovered attribute is enough to list the row, so the rest of
                            // that row is skipped.
                            break;
                        }
                    }
                }
            }

            // Only report each violator once.
            return violators.Distinct().OrderBy(x => x);
        }


        /// <summary>
        /// Option sets already seen, compared with DoubleMatrixComparer; both apply delegates and
        /// ClearCachedOptionSets take _cachedOptionSetLock before touching it.
        /// </summary>
        private readonly HashSet<double[][]> _cachedOptionSets = new HashSet<double[][]>(new DoubleMatrixComparer());
        private readonly object _cachedOptionSetLock = new object();


        private readonly List<AlternativeSpecificRule> _alternativeSpecificRules = new List<AlternativeSpecificRule>();
        /// <summary>
        /// Null when there are no alternative-specific rules; the methods that read it are
        /// installed only after it has been filled.
        /// </summary>
        private readonly SortedSet<int> _allConditionalAttributes;

        /// <summary>
        /// Sets to N/A, in the caller's rows, each conditional attribute value that no rule covers
        /// at the row's current primary level, then reports whether the resulting set is new to the
        /// cache. Example: if a rule lists attribute 3 only under level 2 of attribute 1, a row
        /// whose attribute 1 codes to 1 and whose attribute 3 is set gets double.Epsilon in
        /// attribute 3.
        /// </summary>
        private bool ApplyAlternativeSpecificRulesImpl(ref double[][] optionValues)
        {
            double[][] codedOpts = ToOptionCodes(optionValues);

            for (int theRunIndex = 0; theRunIndex < codedOpts.RowCount(); theRunIndex++)
            {
                double[] codedRow = codedOpts[theRunIndex];
                foreach (var conditionalAttIndex in _allConditionalAttributes)
                {
                    if (codedRow[conditionalAttIndex] != double.Epsilon)
                    {
                        // scan the rules to see if this condition is covered as we found a value in the N/A part
                        var hasException = false;

                        foreach (var alternativeSpecificRule in _alternativeSpecificRules)
                        {
                            int primAttr = alternativeSpecificRule.PrimaryAttribute - 1;
                            foreach (var kvPair in alternativeSpecificRule.ConditionalAttsByLevel)
                            {
                                if (kvPair.Value.Contains(conditionalAttIndex + 1))
                                {
                                    if (codedRow[primAttr] == kvPair.Key)
                                    {
                                        hasException = true;
                                        break;
                                    }
                                }
                            }

                            if (hasException)
                            {
                                break;
                            }
                        }

                        if (!hasException)
                        {
                            optionValues[theRunIndex][conditionalAttIndex] = double.Epsilon;
                            // The coded row is cleared too, so a conditional attribute later in
                            // index order whose rule's primary attribute is this one no longer
                            // matches any level and is cleared in turn.
                            codedRow[conditionalAttIndex] = double.Epsilon;
                        }
                    }
                }

            }

            var hashCode = false;
            
            lock (_cachedOptionSetLock)
            {
                // The check and the add happen under one lock, so two callers cannot both get true
                // for equal sets.
                hashCode = _cachedOptionSets.Contains(optionValues);

                if (!hashCode)
                {
                        _cachedOptionSets.Add(optionValues);
                }
            }

            // True means the set was added now; false means an equal set was already cached.
            return !hashCode;
        }

        /// <summary>
        /// Not readonly because the constructor replaces it with the deduplicated list.
        /// </summary>
        private List<ProhibitedCombination> _prohibitedCombinations = new List<ProhibitedCombination>();

        /// <summary>
        /// A restriction matches when each concept is satisfied by a different row; a row that
        /// matches several concepts counts for one of them only.
        /// </summary>
        private DesignConstraintViolationResult IsProhibitedImpl(double[][] optionValues)
        {
            double[][] codedOpts = ToOptionCodes(optionValues);
            foreach (var restriction in _prohibitedCombinations)
            {
                var conceptRows = new List<int>[restriction.ConceptCount]; //note the runs each concept hits

                for (var ci = 0; ci < restriction.ConceptCount; ci++)
                {
                    var cp = restriction.Concepts[ci];
                    conceptRows[ci] = new List<int>();

                    for (var ri = 0; ri < codedOpts.RowCount(); ri++)
                    {
                        if (IsConceptHit(cp, codedOpts[ri]))
                        {
                            conceptRows[ci].Add(ri);
                        }
                    }
                }

                var attHits = new Dictionary<int, int>(); //note run and hit
                // Each concept in turn tries to claim a row through AssignRow, with a fresh tried
                // set per concept; All stops at the first concept that cannot get a distinct row.
                // Example: concept 0 hits rows 0 and 1 and concept 1 hits only row 0; concept 0
                // takes row 0, then concept 1 moves it to row 1 and takes row 0, so the
                // restriction matches. A restriction with zero concepts matches any set.
                if (Enumerable.Range(0, restriction.ConceptCount).All(ci => AssignRow(ci, conceptRows, attHits, new HashSet<int>())))
                {
                    return new DesignConstraintViolationResult(DesignConstraintViolationResultStatus.Prohibited);
                }
            }

            // Reached only when no restriction matched, which includes a set with no rows when
            // every restriction has at least one concept.
            return new DesignConstraintViolationResult(DesignConstraintViolationResultStatus.NotProhibited);
        }

        /// <summary>
        /// True when the coded row has every attribute level of the concept.
        /// </summary>
        private static bool IsConceptHit(ProhibitedCombination.AttributeLevelPair[] concept, double[] codedRow)
        {
            foreach (var a in concept)
            {
                // Attribute numbers in a concept are 1-based columns of the coded row; an empty
                // concept matches every row.
                var val = codedRow[a.Attribute - 1];
                if (a.Level == NA && val != double.Epsilon)
                {
                    return false;
                }
                else if (a.Level == AllLevels && val == double.Epsilon)
                {
                    return false;
                }
                else if (a.Level != NA && a.Level != AllLevels && a.Level != val)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gives concept ci a run of its own, moving the concept that holds a run to another of its
        /// runs where needed; attHits maps each taken run to its concept.
        /// </summary>
        private static bool AssignRow(int ci, List<int>[] conceptRows, Dictionary<int, int> attHits, HashSet<int> tried)
        {
            foreach (var ri in conceptRows[ci])
            {
                // Adding to tried keeps each run from being visited twice in one search, which
                // bounds the recursion; a run that is already held is taken only if its owner can
                // move to another run it hits.
                if (tried.Add(ri) && (!attHits.TryGetValue(ri, out var owner) || AssignRow(owner, conceptRows, attHits, tried)))
                {
                    attHits[ri] = ci;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Lists the rows that hit any concept of a restriction whose every concept is hit by at
        /// least one row. Unlike IsProhibitedImpl it does not need distinct rows, so a single row
        /// matching all concepts is enough. Example: concepts hitting rows {0} and {0,2} give rows
        /// 0 and 2.
        /// </summary>
        private IEnumerable<int> AnyProhibitedImpl(double[][] optionValues)
        {
            double[][] codedOpts = ToOptionCodes(optionValues);
            List<int> violators = new List<int>();
            foreach (var restriction in _prohibitedCombinations)
            {
                var conceptMet = new bool[restriction.ConceptCount];
                var indexList = new List<int>();
                for (var ci = 0; ci < restriction.ConceptCount; ci++)
                {
                    var cp = restriction.Concepts[ci];

                    for (var ri = 0; ri < codedOpts.RowCount(); ri++)
                    {
                        var isAHit = IsConceptHit(cp, codedOpts[ri]);

                        conceptMet[ci] |= isAHit;

                        if (isAHit)
                        {
                            indexList.Add(ri);
                        }
                    }
                }
                // With zero concepts this is true, but indexList is empty, so no rows are added.
                if (conceptMet.All(x => x == true))
                {
                    violators.AddRange(indexList);
                }
            }

            // Only report each violator once.
            return violators.Distinct().OrderBy(x => x);
        }


        // conditional price handling
        private readonly ConditionalPriceHandler _adjustForConditionalPrice = (ref double[] opts) => { };
        /// <summary>
        /// For each price attribute, gathers the row's values of the attributes the coder says it
        /// depends on, in the coder's order, and overwrites the price column with the coder's price
        /// value. Because the row is changed in place, a later price attribute that depends on an
        /// earlier one sees the value that has already been replaced.
        /// </summary>
        private void HandleConditionalPrice(ref double[] variableValues)
        {
            foreach (var attIndex in _conditionalPriceCoder.PriceAttributes)
            {
                // get the conditional attribute values
                var precedingIndexes = _conditionalPriceCoder.GetParticipatingAttributes(attIndex);
                var precedingValues = new List<double>();
                foreach (var index in precedingIndexes)
                {
                    precedingValues.Add(variableValues[index]);
                }
                // code the target price value 
                variableValues[attIndex] = _conditionalPriceCoder.GetPriceValue(attIndex, precedingValues);
            }
        }

        private readonly ConditionalPriceCoder _conditionalPriceCoder;
        /// <summary>
        /// Callers invoke these delegate fields; each one holds either the default from the private
        /// constructor or the method installed by the public constructor.
        /// </summary>
        public HasViolationsHandler ViolatesAltSpecRules;
        public FindViolatorsHandler FindAltSpecViolators;
        public ApplyModificationHandler ApplyAlternativeSpecificRules;
        public HasViolationsHandler IsProhibited;
        public FindViolatorsHandler AnyProhibited;
    }
}
