/*
 * Produces one MDX Top or Bottom Count, Sum or Percent expression that ranks tuples by a measure.
 * The constructor keeps only the first filter expression as the ranking condition and names its
 * sets with a number taken from a static counter. GetMdxExpression then nests DrillDownLevel,
 * Except and Filter inside the ranking function picked by GetMdxFunctionName, indenting each
 * nesting level with GetTabsOffset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Synetors.Olap.Data;

namespace Synetors.Olap.Xmla
{
    internal class MdxTopValueFilterWrapper : ValueFilterExpressionWrapper
    {
        #region Consts

        private const string FilterSetNameString = "FilterSet_";
        private const string TupleSubsetNameString = "TupleSubset_";
        private const string TabsSymbol = "  ";

        #endregion //Consts

        #region Members

        private bool _isExpressionReady;
        private string _expression;
        /// <summary>
        /// Shared by all instances and never reset in this class: the first wrapper made gets names
        /// ending in 1, the next in 2, and so on.
        /// </summary>
        private static long setCounter = 1;

        #endregion //Members

        #region Properties

        /// <summary>
        /// The only condition that drives the output; any later expressions passed to the
        /// constructor are ignored here.
        /// </summary>
        public TopValueConditionExpression TopValueConditionExpression { get; set; }

        /// <summary>
        /// Written as the second argument of DrillDownLevel in the generated MDX.
        /// </summary>
        public int HierarchyIndex { get; private set; }

        public string FilterSetName { get; private set; }

        public string TupleSubsetName { get; private set; }

        #endregion //Properties

        #region Ctor

        public MdxTopValueFilterWrapper(IEnumerable<IFilterExpression> filterExpression, ILevel level, IMeasure measure, int hierarchyIndex)
            : base(filterExpression, level, measure)
        {
            HierarchyIndex = hierarchyIndex;
            // With the counter at 3 these become [FilterSet_3] and [TupleSubset_3].
            FilterSetName = "[" + FilterSetNameString + setCounter + "]";
            TupleSubsetName = "[" + TupleSubsetNameString + setCounter + "]";

            // Only the first element is read, and it must be a TopValueConditionExpression or the
            // cast throws InvalidCastException; an empty sequence leaves the property null.
            foreach (var expression in filterExpression)
            {
                var topValueConditionExpression = ((TopValueConditionExpression)expression);
                TopValueConditionExpression = topValueConditionExpression;
                break;
            }

            // Incremented after both names are set, so no two instances share names.
            setCounter++;
        } 

        #endregion //Ctor

        #region Methods

        /// <summary>
        /// Returns a new one-item list holding the ranking condition instead of the sequence given
        /// to the base constructor.
        /// </summary>
        public override IEnumerable<IFilterExpression> GetFilterExpressions()
        {
            return new List<TopValueConditionExpression>() { TopValueConditionExpression };
        }

        /// <summary>
        /// From the outside in, the output holds the ranking function, whose last two arguments are
        /// the rank value and the measure; Filter, keeping tuples whose measure is not empty;
        /// Except, removing [TupleSubset_N] from the drilled set; and DrillDownLevel over
        /// [FilterSet_N].Current aliased as [TupleSubset_N] at HierarchyIndex. The filter set name
        /// is referenced here but not defined by this method.
        /// </summary>
        public override string GetMdxExpression()
        {
            StringBuilder mdxSw = new StringBuilder();

            var titleCondition = GetMdxFunctionName();
            var currentSetExp = FilterSetName + ".Current";

            // Each ++tabs opens a nesting level and each --tabs closes one, so the depth is back
            // at 0 for the final closing bracket.
            int tabs = 0;
            mdxSw.Append(titleCondition + Environment.NewLine);
            mdxSw.Append("(" + Environment.NewLine);

            var tabsOffset = GetTabsOffset(++tabs);
            mdxSw.Append(tabsOffset + "Filter" + Environment.NewLine);
            mdxSw.Append(tabsOffset + "(" + Environment.NewLine);

            tabsOffset = GetTabsOffset(++tabs);
            mdxSw.Append(tabsOffset + "Except" + Environment.NewLine);
            mdxSw.Append(tabsOffset + "(" + Environment.NewLine);

            tabsOffset = GetTabsOffset(++tabs);
            mdxSw.Append(tabsOffset + "DrillDownLevel" + Environment.NewLine);
            mdxSw.Append(tabsOffset + "(" + Environment.NewLine);

            tabsOffset = GetTabsOffset(++tabs);
            mdxSw.Append(tabsOffset + currentSetExp + " AS " + TupleSubsetName + ", " + Environment.NewLine);
            mdxSw.Append(tabsOffset + ", " + HierarchyIndex + Environment.NewLine);

            tabsOffset = GetTabsOffset(--tabs);
            mdxSw.Append(tabsOffset + ")" + Environment.NewLine);
            mdxSw.Append(tabsOffset + ","  + TupleSubsetName + Environment.NewLine);

            tabsOffset = GetTabsOffset(--tabs);
            mdxSw.Append(tabsOffset + ")" + Environment.NewLine);
            mdxSw.Append(tabsOffset + ", (NOT IsEmpty(" + Measure.UniqueName + "))" + Environment.NewLine);

            tabsOffset = GetTabsOffset(--tabs);
            mdxSw.Append(tabsOffset + ")" + Environment.NewLine);
            // The rank value is written with its default string conversion, for example 10 in a
            // TopCount of ten.
            mdxSw.Append(tabsOffset + ", " + TopValueConditionExpression.Value + Environment.NewLine);
            mdxSw.Append(tabsOffset + ", " + Measure.UniqueName + Environment.NewLine);

            tabsOffset = GetTabsOffset(--tabs);
            mdxSw.Append(")" + Environment.NewLine);

            return mdxSw.ToString();
        }

        /// <summary>
        /// Prefix comes from IsTop and suffix from Condition: IsTop false with Percent gives
        /// BottomPercent; a condition outside the three cases leaves just Top or Bottom.
        /// </summary>
        private string GetMdxFunctionName()
        {
            string funcName = TopValueConditionExpression.IsTop ? "Top" : "Bottom";

            switch (TopValueConditionExpression.Condition)
            {
                    case TopValueFilterCondition.ItemsCount:
                        funcName += "Count";
                        break;
                    
                    case TopValueFilterCondition.Sum:
                        funcName += "Sum";
                        break;
                    
                    case TopValueFilterCondition.Percent:
                        funcName += "Percent";
                        break;
            }

            return funcName;
        }

        /// <summary>
        /// Returns the given number of two-space units, so 3 gives six spaces; 0 gives an empty
        /// string, and a negative count still gives two spaces because the loop body never runs.
        /// </summary>
        private string GetTabsOffset(int tabs)
        {
            if (tabs == 0)
            {
                return string.Empty;
            }

            var tabsOffset = TabsSymbol;

            for (int i = 1; i < tabs; i++)
            {
                tabsOffset += TabsSymbol;
            }
            
            return tabsOffset;
        }

        #endregion //Methods
    }
}
