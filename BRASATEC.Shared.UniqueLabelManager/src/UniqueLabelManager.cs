/*
 * Keeps a set of labels and turns a requested label into one not yet in the set. The set uses this
 * instance as its equality comparer, so the CaseSensitive flag decides whether two labels count as
 * the same. Uniqueify checks the label and, if it is taken, changes its ending until the result is
 * free. It then registers the result unless told not to.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;


namespace BRASATEC.Shared.UniqueLabelManager
{
    public class UniqueLabelManager : IUniqueLabelManager
    {
        /// <summary>
        /// Membership and lookups follow the Equals and GetHashCode methods of this class, not the
        /// default string comparison.
        /// </summary>
        private readonly HashSet<string> _labels;

        #region Initialize

        // ReSharper disable once InconsistentNaming
        private const string DefaultSuffix = " ({0})";

        public UniqueLabelManager(IEnumerable<string> labels = null, bool caseSensitive = false, bool onlyHandleSuffixes = false, string suffix = null)
        {
            // Passing this wires the comparer methods at the end of the class into every Contains,
            // Add and Remove on the set.
            _labels = new HashSet<string>(this);
            if (labels != null && labels.Any())
                foreach (var label in labels)
                    Add(label, true);

            CaseSensitive = caseSensitive;
            OnlyHandleSuffixes = onlyHandleSuffixes;

            Suffix = suffix ?? DefaultSuffix;
        }

        #endregion

        #region Properties

        public bool CaseSensitive { get; set; }

        public bool OnlyHandleSuffixes { get; set; }

        public string Suffix { get; set; }

        /// <summary>
        /// Sorted with the default string ordering on every enumeration, so callers get a fresh
        /// ordered sequence rather than the set itself.
        /// </summary>
        public IEnumerable<string> RegisteredLabels => _labels.OrderBy(s => s);

        #endregion

        #region Methods

        public void Clear()
        {
            _labels.Clear();
        }

        public void Add(string label, bool enforceUnique = true)
        {
            // With enforceUnique false, a duplicate is passed to HashSet.Add, which ignores it
            // without error.
            if (enforceUnique && !IsUnique(label))
                throw new Exception($"This label already exists: {label}");

            _labels.Add(label);
        }

        public void AddRange(IEnumerable<string> labels, bool enforceUnique = true)
        {
            if (labels != null && labels.Any())
                foreach (var label in labels)
                    Add(label, enforceUnique);
        }

        public void Remove(string label)
        {
            _labels.Remove(label);
        }

        public bool IsUnique(string label)
        {
            return !_labels.Contains(label);
        }

        /// <summary>
        /// A label not yet in the set is returned unchanged. Otherwise the first matching case
        /// wins, in this order: trailing digits (skipped when OnlyHandleSuffixes is set), then
        /// "(n)", then "[n]", then the appended Suffix.
        /// </summary>
        public string Uniqueify(string label, bool addToList = true)
        {
            if (!IsUnique(label))
            {
                // A label ending in ")" or "]" fails this pattern, so bracketed counters fall
                // through to the later branches.
                if (!OnlyHandleSuffixes && Regex.IsMatch(label, @"\d+$")) // Example match: "2017" (from "Issue 2017")
                {
                    var match = Regex.Match(label, @"\d+$");

                    var namePart = label.Substring(0, match.Index);
                    // Example: "Issue 2017" is taken, so this yields "Issue 2018", and the loop
                    // moves on to "Issue 2019" if that is also taken. A digit run beyond the Int32
                    // range makes Convert.ToInt32 throw.
                    var suffix = Convert.ToInt32(match.Value) + 1;
                    var newName = $"{namePart}{suffix}";
                    
                    while (!IsUnique(newName))
                    {
                        suffix++;
                        newName = $"{namePart}{suffix}";
                    }

                    label = newName;
                }
                else if (Regex.IsMatch(label, @"\(\d+\)$")) // Example match: "(2017)" (from "Issue (2017)")
                {
                    var match = Regex.Match(label, @"\(\d+\)$");

                    var namePart = label.Substring(0, match.Index);
                    // Trimming strips the parentheses before parsing, so "Issue (3)" becomes
                    // "Issue (4)".
                    var suffix = Convert.ToInt32(match.Value.Trim('(', ')')) + 1;
                    var newName = $"{namePart}({suffix})";

                    while (!IsUnique(newName))
                    {
                        suffix++;
                        newName = $"{namePart}({suffix})";
                    }

                    label = newName;
                }
                else if (Regex.IsMatch(label, @"\[\d+\]$")) // Example match: "[2017]" (from "Issue [2017]")
                {
                    var match = Regex.Match(label, @"\[\d+\]$");

                    var namePart = label.Substring(0, match.Index);
                    var suffix = Convert.ToInt32(match.Value.Trim('[', ']')) + 1;
                    var newName = $"{namePart}[{suffix}]";

                    while (!IsUnique(newName))
                    {
                        suffix++;
                        newName = $"{namePart}[{suffix}]";
                    }

                    label = newName;
                }
                else // Assume some other formatting, and use the default suffix
                {
                    // Example: "Report" is taken, so this tries "Report (2)", then "Report (3)"
                    // and so on with the default Suffix.
                    var suffix = 2; // Note: We always start at 2
                    var newName = $"{label}{string.Format(Suffix, suffix)}";

                    while (!IsUnique(newName))
                    {
                        suffix++;
                        newName = $"{label}{string.Format(Suffix, suffix)}";
                    }

                    label = newName;
                }
            }

            // Also runs when the label was already unique. A label that is already present is
            // ignored by the set.
            if (addToList) _labels.Add(label);

            return label;
        }

        #endregion

        #region EqualityComparer

        public bool Equals(string x, string y)
        {
            // Uses the invariant culture and ignores case unless CaseSensitive is set.
            return string.Compare(x, y, !CaseSensitive, CultureInfo.InvariantCulture) == 0;
        }

        public int GetHashCode(string obj)
        {
            // ReSharper disable once NonReadonlyMemberInGetHashCode
            return 67 * (CaseSensitive ? obj.GetHashCode() : StringComparer.InvariantCultureIgnoreCase.GetHashCode(obj));
        }

        #endregion
    }
}
