/*
 * Combines hash codes by multiplying by 31 and adding, one value at a time or over a whole
 * sequence, with null counting as 0.
 */
using System;
using System.Collections;

namespace Itenso.Sys
{
    internal static class HashTool
    {
        public static int AddHashCode(int hash, Object obj)
        {
            int objHash = (obj != null ? obj.GetHashCode() : 0);
            // A zero running hash counts as no prior value, so AddHashCode(2, 5) gives 5 + 62 = 67
            // and AddHashCode(0, 5) gives 5.
            if (hash != 0)
            {
                objHash += hash * 31;
            }
            return objHash;
        }

        public static int AddHashCode(int hash, int objHash)
        {
            int result = objHash;
            if (hash != 0)
            {
                result += hash * 31;
            }
            return result;
        }

		// returns a hash for the given enumeration, all elements will be taken into consideration
		public static int ComputeHashCode(IEnumerable enumerable)
		{
			// Seeded with 1, so an empty sequence hashes to 1, and hashes 3 then 4 give
			// (1*31+3)*31+4 = 1058.
			int hash = 1;
			if (enumerable == null) throw new ArgumentNullException("enumerable");
			foreach (object obj in enumerable)
			{
				hash = hash * 31 + (obj != null ? obj.GetHashCode() : 0);
			}
			return hash;
		}
    }
}
