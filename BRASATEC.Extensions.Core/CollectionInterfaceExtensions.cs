using System.Collections.Generic;

namespace BRASATEC.Extensions.Core
{
    public static class CollectionInterfaceExtensions
    {
        /// <summary>
        /// Adds each value in turn through the collection's own Add, so lists and dictionaries
        /// seen through their interfaces can be filled in one call.
        /// </summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> values)
        {
            foreach (var value in values)
                collection.Add(value);
        }
    }
}
