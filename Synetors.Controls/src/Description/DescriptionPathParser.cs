/*
 * Turns a textual path expression into a DescriptionPath model. Parse handles alternatives
 * separated by '|' by parsing each trimmed part on its own and merging the results through
 * Combine, so each part becomes one row of RootSegments and Operator is set to Combine. A part
 * without '|' goes to ParseHelper, which fills a segment list supplied by Parse, and ToIndexers
 * turns the collected bracket contents into indexers attached to those segments.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A parser that can create a DescriptionPath data model from a path string expression.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    [System.Runtime.CompilerServices.DontHide]
    public class DescriptionPathParser
    {

        public DescriptionPath Parse(string path)
        {
            if (path == null) {
                return null;
            }
            // Each recursive call gets text with no '|', so it returns a path with exactly one
            // root segment array, which Combine relies on.
            if (path.Contains("|")) {
                string[] segments = path.Split('|');
                List<DescriptionPath> ret = new List<DescriptionPath>();
                foreach (string s in segments) {
                    DescriptionPath parsed_segment = Parse(s.Trim());
                    ret.Add(parsed_segment);
                }
                return Combine(ret);
            }
            List<DescriptionPathSegment> res = new List<DescriptionPathSegment>();
            ParseHelper(res, path);
            DescriptionPath retVal = new DescriptionPath();
            retVal.RootSegments = new DescriptionPathSegment[][] { res.ToArray() };
            return retVal;
        }

        private void ParseHelper(List<DescriptionPathSegment> res, string path)
        {
            if (path == null) {
                return;
            }
            // Splitting on both '.' and '[' leaves names as plain pieces and bracket contents as
            // pieces ending in ']'; for example "a.b[0,* as T]" yields "a", "b" and "0,* as T]".
            string[] pathDeepSegments = path.Split(new char[] { '.', '[' });
            for (int i = 0; i< pathDeepSegments.Length; i++) {
                string deepSegment = pathDeepSegments[i];
                bool isIndexed = false;
                List<int> indexes = new List<int>();
                List<string> indexerTypes = new List<string>();
                if (deepSegment.Contains("]")) {
                    isIndexed = true;
                    deepSegment = deepSegment.Replace("]", "");
                    string[] indexSegments = deepSegment.Split(',');
                    foreach (string indexSegment in indexSegments) {
                        // A piece such as "* as T" is split at "as": the text before it is the
                        // index and the text after it is the type name.
                        if (indexSegment.Contains("as")) {
                            int asIndex = indexSegment.IndexOf("as");
                            string indexPart = indexSegment.Substring(0, asIndex).Trim();
                            string subPart = indexSegment.Substring(asIndex + 2).Trim();
                            if (indexPart.Trim() == "*") {
                                indexes.Add(-1);
                                indexerTypes.Add(subPart);
                            } else { 
                                // int.Parse throws a FormatException when the index text is not a
                                // number.
                                indexes.Add(int.Parse(indexPart));
                                indexerTypes.Add(subPart);
                            }
                            deepSegment = indexPart; // Update deepSegment with the modified value
                        } else {
                            indexes.Add(int.Parse(indexSegment.Trim()));
                            indexerTypes.Add(null);
                        }
                    }
                }
                // Bracket contents annotate the segment before them, so in the example above
                // segment "b" gets an indexer with Index 0 and an IsAny indexer of type T.
                if (isIndexed) {
                    if (res.Count > 0) {
                        res[res.Count - 1].Indexers = ToIndexers(indexes, indexerTypes);
                    } else {
                        res.Add(new DescriptionPathSegment() {
                               Indexers = ToIndexers(indexes, indexerTypes)
                        });
                    }
                } else {
                    res.Add(new DescriptionPathSegment() {
                               ElementName = deepSegment.Trim()
                    });
                }
            }
        }

        private DescriptionPathIndexer[] ToIndexers(List<int> deepIndexes,
            List<string> deepTypes)
        {
            // The wildcard "*" (-1) becomes an IsAny indexer; a number is kept as the Index.
            DescriptionPathIndexer[] retVal = new DescriptionPathIndexer[deepIndexes.Count];
            for (int i = 0; i < deepIndexes.Count; i++) {
                DescriptionPathIndexer indexer=new DescriptionPathIndexer();
                if (deepIndexes[i] == -1) {
                    indexer.IsAny = true;
                    indexer.DescriptionType = deepTypes[i];
                } else {
                    // For a numeric index, any type given after "as" is not stored.
                    indexer.Index = deepIndexes[i];
                }
                retVal[i] = indexer;
                    
            }
            return retVal;

        }

        /// <summary>
        /// Only the first root segment array of each input is copied.
        /// </summary>
        private static DescriptionPath Combine(List<DescriptionPath> ret)
        {
            DescriptionPath outPath = new DescriptionPath();
            outPath.RootSegments = new DescriptionPathSegment[ret.Count][];
            for (int i = 0; i < ret.Count; i++) {
                outPath.RootSegments[i] = ret[i].RootSegments[0];
                outPath.Operator = DescriptionPathOperatorType.Combine;
            }
            return outPath;
        }

    }
}
