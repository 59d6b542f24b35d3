/*
 * Resolves a path of named segments and indexers against a Description by first turning it into a
 * DescriptionTreeNode tree and then walking that tree. Evaluate builds the tree and hands it to
 * EvaulateOnTree, which picks one root segment list or all of them depending on the path operator.
 * EvaulateForRoot steps through one list, calling EvaluateSegment on the node the previous step
 * reached. An indexed segment picks a collection element by position, takes the first element, or
 * takes the first element whose description type chain contains a requested name, which
 * TypeMatches and GetTypeChain decide.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Controls.Description
{
    public class DescriptionPathEvaluator
    {
        public DescriptionPathEvaluatorResult[] Evaluate(TypeDescriptionContext context, Description desc, DescriptionPath path)
        {
            // The tree is rebuilt on every call, so each evaluation sees the Description's current
            // state and nothing is kept between calls.
            DescriptionTreeNode tree = DescriptionTreeBuilder.CreateTree(context, desc);
            return EvaulateOnTree(tree, context, path);
        }

        private DescriptionPathEvaluatorResult[] EvaulateOnTree(DescriptionTreeNode tree, TypeDescriptionContext context, 
            DescriptionPath path)
        {
            // With Combine, every root segment list is evaluated and each non-null result is kept,
            // so the returned array can be shorter than RootSegments; three roots where the second
            // fails give a two-element array.
            if (path.Operator == DescriptionPathOperatorType.Combine)
            {
                System.Collections.Generic.List<DescriptionPathEvaluatorResult> combinedResults = new System.Collections.Generic.List<DescriptionPathEvaluatorResult>();

                for (int i = 0; i < path.RootSegments.Length; i++)
                {
                    if (path.RootSegments == null || path.RootSegments.Length < 1)
                    {
                        return null;
                    }

                    var result = EvaulateForRoot(tree, context, path.RootSegments[i]);
                    if (result != null)
                    {
                        combinedResults.Add(result);
                    }
                }
                return combinedResults.ToArray();
            }

            // Any other operator uses only the first root segment list and wraps its result in a
            // one-element array; a missing or failed root gives null rather than an empty array.
            if (path.RootSegments == null || path.RootSegments.Length < 1)
            {
                return null;
            }

            var results = EvaulateForRoot(tree, context, path.RootSegments[0]);
            if (results != null)
            {
                return new DescriptionPathEvaluatorResult[] { results };
            }

            return null;
        }

        /// <summary>
        /// Starts at the tree root and replaces the working value with each segment's result. An
        /// empty segment list returns the tree itself. A null from any segment, or a non-node value
        /// reached before the last segment, makes the whole root resolve to null, so a non-node
        /// value can only be the final result.
        /// </summary>
        private DescriptionPathEvaluatorResult EvaulateForRoot(DescriptionTreeNode tree, TypeDescriptionContext context, DescriptionPathSegment[] pathSegments)
        {
            object working = tree;
            for (int i = 0; i < pathSegments.Length; i++)
            {
                // Each segment is looked up on the node the previous one reached.
                if (working is DescriptionTreeNode == false)
                {
                    return null;
                }
                var newWorking = EvaluateSegment((DescriptionTreeNode)working, context, pathSegments[i]);
                if (newWorking == null)
                {
                    return null;
                }

                var newWorkingValue = newWorking.Result;

                if (newWorkingValue is DescriptionTreeNode)
                {
                    working = (DescriptionTreeNode)newWorkingValue;
                }
                else
                {
                    working = newWorkingValue;
                }

            }

            return new DescriptionPathEvaluatorResult()
            {
                Result = working
            };
        }

        /// <summary>
        /// A segment without an ElementName yields a result whose Result is null. With a name, the
        /// item must exist on the node, and its value is returned as is unless Indexers are
        /// present. Indexing is only attempted when the item's metadata says Collection, Array or
        /// Unknown and its value is an array; any other item with indexers gives null.
        /// </summary>
        private DescriptionPathEvaluatorResult EvaluateSegment(DescriptionTreeNode tree, TypeDescriptionContext context, DescriptionPathSegment descriptionPathSegment)
        {
            object working = null;

            if (descriptionPathSegment.ElementName != null)
            {
                if (!tree.Has(descriptionPathSegment.ElementName))
                {
                    return null;
                }

                var item = tree.Get(descriptionPathSegment.ElementName);

                if (item != null)
                {
                    working = item.Value;
                }
                else
                {
                    return null;
                }

                if (descriptionPathSegment.Indexers != null)
                {
                    if (item.Metadata.KnownType == TypeDescriptionWellKnownType.Collection
                        || item.Metadata.KnownType == TypeDescriptionWellKnownType.Array
                        || item.Metadata.KnownType == TypeDescriptionWellKnownType.Unknown
                        )
                    {
                        if (working is Array == false)
                        {
                            return null;
                        }

                        object[] collection = (object[])working;
                        if (collection == null)
                        {
                            return null;
                        }

                        // Indexers are tried in order and the first non-null one normally decides.
                        // The exception is an IsAny indexer with a DescriptionType that matches no
                        // element: it falls through to the next indexer, and if none succeed the
                        // method returns null after the loop.
                        for (int i = 0; i < descriptionPathSegment.Indexers.Length; i++)
                        {
                            var indexer = descriptionPathSegment.Indexers[i];

                            if (indexer != null)
                            {
                                if (indexer.IsAny)
                                {
                                    // Returns the first element that is a tree node whose type
                                    // chain contains DescriptionType; elements that are not nodes
                                    // are skipped.
                                    if (indexer.DescriptionType != null)
                                    {
                                        for (int ii = 0; ii < collection.Length; ii++)
                                        {
                                            var e = collection[ii];
                                            if (e is DescriptionTreeNode)
                                            {
                                                if (TypeMatches(context, (DescriptionTreeNode)e, indexer.DescriptionType))
                                                {
                                                    return new DescriptionPathEvaluatorResult() { Result = e };
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (collection.Length > 0)
                                        {
                                            return new DescriptionPathEvaluatorResult() { Result = collection[0] };
                                        }
                                        else
                                        {
                                            return null;
                                        }
                                    }
                                }
                                else
                                {
                                    // The index must be within bounds: Index 2 on a three-element
                                    // array returns the third element, while Index 3 or -1 returns
                                    // null.
                                    if (indexer.Index >= 0 && indexer.Index < collection.Length)
                                    {
                                        return new DescriptionPathEvaluatorResult() { Result = collection[indexer.Index] };
                                    }
                                    else
                                    {
                                        return null;
                                    }
                                }
                            }

                        }
                    }
                    return null;
                }
            }
            return new DescriptionPathEvaluatorResult() { Result = working };
        }

        /// <summary>
        /// Walks up the base types collecting simple class names, stopping at object or at a class
        /// named Description, which is itself left out. Each name is inserted at the front, so the
        /// list runs from the most basic type to the most derived: for C deriving from B deriving
        /// from Description the chain is B, C.
        /// </summary>
        private System.Collections.Generic.List<string> GetTypeChain(System.Type contentType)
        {
            System.Collections.Generic.List<string> chain = new System.Collections.Generic.List<string>();

            while (contentType != null && contentType.Name != "Description"
                && contentType != typeof(object))
            {
                chain.Insert(0, contentType.Name);
                contentType = contentType.BaseType;
            }

            return chain;
        }

        /// <summary>
        /// Creates a description instance for the node's type name through the context and compares
        /// descriptionType with every class name in its chain, so asking for a base class name also
        /// matches derived types. The comparison is on simple names, ordinal and case-sensitive.
        /// </summary>
        private bool TypeMatches(TypeDescriptionContext context, DescriptionTreeNode curr, string descriptionType)
        {
            if (curr == null)
            {
                return false;
            }

            string currType = curr.Type;

            var currDesc = context.CreateDescriptionForType(currType);
            var currTypeObj = currDesc.GetType();

            var chain = GetTypeChain(currTypeObj);

            foreach (var typeChainItem in chain)
            {
                if (typeChainItem.Equals(descriptionType))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
