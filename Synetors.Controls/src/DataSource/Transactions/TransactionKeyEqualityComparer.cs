/*
 * Treats two object arrays as equal keys when they have the same length and each pair of elements
 * is either both null or equal by Equals. Both methods cast to object[], so a key of any other
 * type throws InvalidCastException.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.DataSource.Transactions
{
    internal class TransactionKeyEqualityComparer : IEqualityComparer<object>
    {
        public bool Equals(object x, object y)
        {
            var x1 = (object[])x;
            var y1 = (object[])y;
			if (x1.Length != y1.Length)
				return false;

            for (int i = 0; i < x1.Length; i++)
            {
                if (x1[i] == null && y1[i] != null)
                    return false;

                if (x1[i] != null && y1[i] == null)
                    return false;

                if (x1[i] != y1[i] && !x1[i].Equals(y1[i]))
                    return false;
            }

            return true;
        }

        public int GetHashCode(object obj)
        {
            // Adds up the element hashes and skips nulls, so equal arrays get equal hashes, and
            // element order does not change the sum.
            int result = 0;
            var objArr = (object[])obj;
            for (int i = 0; i < objArr.Length; i++)
            {
                if (objArr[i] != null)
                    result += objArr[i].GetHashCode();
            }

            return result;
        }
    }
}
