/*
 * Writes the MDX for each element of an axis set. For a children-collection element on a filtered
 * axis, the output is restricted to the filtered members. If a filter group has dimension members
 * in the same hierarchy whose parent is that element, the expression becomes Intersect(<element>,
 * <union of Ancestors of those members>). Every other element, and every case without a match,
 * falls back to the base formatting.
 */
using System.Linq;
using System.Text;

namespace Synetors.Olap.Xmla.Oracle
{
    // Oracle specific implementation of the set.
    public class MdxOracleSet : MdxSet
    {
        #region Private Members

        /// <summary>
        /// The axis filter this set was built with; when null, every element uses the base
        /// formatting.
        /// </summary>
        private IAxisFilterElement _axisFilterElement;

        #endregion Private Members

        #region Constructors
        public MdxOracleSet(IAxisFilterElement axisFilterElement)
        {
            this._axisFilterElement = axisFilterElement;
        }
        #endregion // Constructors

        #region Base Overrides

        /// <summary>
        /// The first filter group containing a member whose parent has this element's unique name
        /// decides the restriction; later groups are ignored.
        /// </summary>
        protected override void AddElementExpression(StringBuilder stringBuilder, IMdxElement mdxElement)
        {
            // set custom expression only if there is a filter and the element is a level
            if (this._axisFilterElement == null || !(mdxElement is MdxChildrenCollectionElement))
            {
                base.AddElementExpression(stringBuilder, mdxElement);
                return;
            }

            MdxElement mdxElement1 = (MdxElement)mdxElement;
            MdxChildrenCollectionElement childrenCollection = mdxElement1 as MdxChildrenCollectionElement;
            if (childrenCollection == null)
            {
                base.AddElementExpression(stringBuilder, mdxElement);
                return;
            }

            // search for filter which descendant is this level
            IMdxCollectionElement filterCollection = null;
            foreach (IMdxElement filterElement in this._axisFilterElement.FilterCollection)
            {
                IMdxCollectionElement filter = ((IMdxCollectionElement)filterElement);
                foreach (IMdxElement filterMemberElement in filter.CollectionElements)
                {
                    MdxElement filterMdxElement = (MdxElement)filterMemberElement;
                    MdxDimensionMember filterDimensionMember = filterMdxElement as MdxDimensionMember;
                    // The match compares both the hierarchy and the parent's unique name, so
                    // same-named members in other hierarchies are not matched.
                    if (filterDimensionMember != null &&
                        filterDimensionMember.ParentHierarchyUniqueName == childrenCollection.ParentHierarchyUniqueName &&
                        filterDimensionMember.Parent.ElementUniqueName ==
                        childrenCollection.ElementUniqueName)
                    {
                        filterCollection = filter;
                        break;
                    }
                }

                if (filterCollection != null)
                    break;
            }

            if (filterCollection == null)
            {
                base.AddElementExpression(stringBuilder, mdxElement);
                return;
            }

            // Only members exactly one level below this element's depth, and directly under it,
            // take part in the union.
            int memberDepth = childrenCollection.MemberDepth;
            StringBuilder ancestorsStringBuilder = new StringBuilder();

            bool needUnionElements = false;
            foreach (IMdxElement filterMemberElement in filterCollection.CollectionElements)
            {
                MdxElement filterMdxMemberElement = (MdxElement)filterMemberElement;
                // Every element of the matched group must be an MdxDimensionMember, since each one
                // is cast here.
                MdxDimensionMember filterDimensionMember = (MdxDimensionMember)filterMdxMemberElement;

                if (filterDimensionMember.MemberDepth == (memberDepth + 1) &&
                    filterDimensionMember.Parent.ElementUniqueName ==
                    childrenCollection.ElementUniqueName)
                {
                    // Nests the Ancestors terms pairwise. With members a, b and c the text grows
                    // to Union(Union(Ancestors(a, d), Ancestors(b, d)), Ancestors(c, d)), where d
                    // is each member's own depth.
                    if (needUnionElements)
                    {
                        ancestorsStringBuilder.Insert(0, "Union(");
                        ancestorsStringBuilder.Append(", ");
                    }

                    ancestorsStringBuilder.Append("Ancestors(" +
                        filterMemberElement.MdxExpression + ", " + filterDimensionMember.MemberDepth + ")");

                    if (needUnionElements)
                        ancestorsStringBuilder.Append(")");

                    needUnionElements = true;
                }
            }

            StringBuilder currentElementStringBuilder = new StringBuilder();

            // At depth 0 the element's base expression is used alone. Deeper, the element's own
            // unique name is combined with the children element into one collection expression.
            if (memberDepth == 0)
            {
                base.AddElementExpression(currentElementStringBuilder, mdxElement);
            }
            else
            {
                MdxElementCollectionElement ancestorsCollection = new MdxElementCollectionElement();
                MdxSingleElement ancestorElement = new MdxSingleElement(
                    childrenCollection.ElementUniqueName,
                    childrenCollection.ElementUniqueName,
                    childrenCollection.MemberDepth);

                ancestorsCollection.AddElement(ancestorElement);
                ancestorsCollection.AddElement(mdxElement);
                currentElementStringBuilder.Append(ancestorsCollection.MdxExpression);
            }

            // Wraps the chosen expression so the result is Intersect(<current>, <ancestors
            // union>).
            currentElementStringBuilder.Insert(0, "Intersect(");
            currentElementStringBuilder.Append(", " + ancestorsStringBuilder + ")");

            stringBuilder.Append(currentElementStringBuilder);
        } // AddElementExpression
        #endregion // Base Overrides
    }
}
