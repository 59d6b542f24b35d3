/*
 * Converts item-pair constraints into int pairs, replacing any side that is the anchor index with
 * a sentinel: the other item is kept first, and int.MinValue marks that A was the anchor while
 * int.MaxValue marks that B was.
 */
using System.Collections.Generic;
using System.Linq;

using BRASATEC.Lib;

namespace BRASATEC.Analysis.MaxDiff
{
    public class Constraint
    {
        public int ItemA { get; set; }
        public int ItemB { get; set; }
    }
    
    public static class ConstraintCoder
    {
        public static int[][] Code(IEnumerable<Constraint> constraints, int itemcount, AnchorMethod anchor)
        {
            List<int[]> lst = new List<int[]>();

            foreach (var c in constraints)
            {
                // DirectBinary treats index itemcount - 1 as the anchor, while every other method,
                // None included, uses itemcount, so with 5 items index 5 is the anchor.
                if (anchor == AnchorMethod.DirectBinary)
                {
                    if (c.ItemA == itemcount - 1)
                        lst.Add(new int[] { c.ItemB, int.MinValue });   // A is the anchor
                    else if (c.ItemB == itemcount - 1)
                        lst.Add(new int[] { c.ItemA, int.MaxValue });   // B is the anchor
                    else
                        lst.Add(new int[] { c.ItemA, c.ItemB });
                }
                else // dual-response/combo anchors
                {
                    if (c.ItemA == itemcount)
                        lst.Add(new int[] { c.ItemB, int.MinValue });   // A is the anchor
                    else if (c.ItemB == itemcount)
                        lst.Add(new int[] { c.ItemA, int.MaxValue });   // B is the anchor
                    else
                        lst.Add(new int[] { c.ItemA, c.ItemB });
                }
            }
            return lst.ToArray();
        }
    }
}
