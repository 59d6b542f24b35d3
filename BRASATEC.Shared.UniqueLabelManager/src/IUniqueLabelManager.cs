/*
 * Declares a label registry contract that also serves as a string equality comparer, with settable
 * matching options and operations to add, remove, test and uniqueify labels.
 */
using System.Collections.Generic;

namespace BRASATEC.Shared.UniqueLabelManager
{
    public interface IUniqueLabelManager : IEqualityComparer<string>
    {
        bool CaseSensitive { get; set; }
        bool OnlyHandleSuffixes { get; set; }
        IEnumerable<string> RegisteredLabels { get; }
        string Suffix { get; set; }

        void Clear();
        void Add(string label, bool enforceUnique = true);
        void AddRange(IEnumerable<string> labels, bool enforceUnique = true);
        void Remove(string label);
        bool IsUnique(string label);
        /// <summary>
        /// Defaults on interface members apply when calling through this interface, so addToList is
        /// true unless a caller passes false.
        /// </summary>
        string Uniqueify(string label, bool addToList = true);
    }
}
