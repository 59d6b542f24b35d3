/*
 * Builds the MDX text of one query axis from its sets and caches the text until the axis changes.
 * MdxExpression generates the text on first use and again after AddSet or an AxisIndex change.
 * RebuildExpression regenerates it unconditionally. Generation joins the enabled sets and then
 * applies additions in a fixed order: braces, Distinct, NON EMPTY, DIMENSION PROPERTIES and last
 * the ON clause.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Synetors.Olap.Data;

namespace Synetors.Olap.Xmla
{
    public class MdxAxis : IMdxAxis
    {
        /// <summary>
        /// Indexed by AxisIndex when the ON clause is written.
        /// </summary>
        private readonly string[] _axisNames = { "COLUMNS", "ROWS", "PAGES" }; 

        /// <summary>
        /// Axis indexes of the query: the slicer (filter) axis comes after columns and rows.
        /// </summary>
        public static class OlapAxisType
        {
            public const int FilterAxis = 2;
        }

        public MdxAxis(int axisIndex)
            : this(axisIndex, new MdxSettings())
        { }

        public MdxAxis(int axisIndex, MdxSettings settings)
        {
            AxisIndex = axisIndex;
            // A null settings argument falls back to default settings.
            MdxSettings = settings != null ? settings : new MdxSettings();

            _setsList = new List<IMdxSet>();
            // The read-only collection is a view over _setsList, so sets added later through
            // AddSet show up in Sets.
            _sets = new ReadOnlyCollection<IMdxSet>(_setsList);
        }

        private IList<IMdxSet> _setsList;
        private ReadOnlyCollection<IMdxSet> _sets;
        private bool _isExpressionReady;
        private string _expression;
        private int _axisIndex;

        public int AxisIndex
        {
            get
            {
                return _axisIndex;
            }
            set
            {
                if (_axisIndex != value)
                {
                    _axisIndex = value;
                    _isExpressionReady = false;
                }
            }
        }

        public MdxSettings MdxSettings { get; set; }

        public ReadOnlyCollection<IMdxSet> Sets
        {
            get { return _sets; }
        }

        public string MdxExpression
        {
            get
            {
                if (!_isExpressionReady)
                {
                    _expression = GetMdxExpression();
                    _isExpressionReady = true;
                }

                return _expression;
            }
        }

        public void RebuildExpression()
        {
            // Regenerates even when the cached text is current. Changes inside sets already added
            // do not mark the cache stale; only AddSet and AxisIndex do.
            _expression = GetMdxExpression();
            _isExpressionReady = true;
        }

        public IEnumerable<IMdxSet> GetMdxSets()
        {
            foreach (var item in _sets)
            {
                yield return item;
            }
        }

        public void AddSet(IMdxSet mdxSet)
        {
            _setsList.Add(mdxSet);
            _isExpressionReady = false;
        }

        protected virtual string GetMdxExpression()
        {
            StringBuilder stringBuilder = new StringBuilder();

            // Despite its name, isFirst becomes true once a set has been written. The separator
            // therefore goes before each enabled set except the first, and disabled sets are
            // skipped.
            bool isFirst = false;
            foreach (IMdxSet mdxSet in Sets)
            {
                if (mdxSet.IsEnabled)
                {
                    if (isFirst)
                    {
                        stringBuilder.Append(",");
                        stringBuilder.Append(Environment.NewLine);
                    }
                    stringBuilder.Append(mdxSet.MdxExpression);
                    isFirst = true;
                }
            }

            // Braces are added whenever the axis holds more than one set, disabled ones included
            // in the count.
            if (Sets.Count > 1)
            {
                stringBuilder.Insert(0, "{");
                stringBuilder.Append("}");
            }

            // MdxSettings has a public setter and can be null here, in which case defaults are
            // used.
            MdxSettings settings = MdxSettings != null ? MdxSettings : new MdxSettings();

            // The order matters: Distinct wraps the braced list first, and NON EMPTY is then
            // prefixed outside it. For sets a and b with both options on columns, the text is NON
            // EMPTY, newline, Distinct({a,newline b}), then newline and ON COLUMNS.
            AddDisctinct(stringBuilder, settings);
            AddNonEmpty(stringBuilder, settings);
            AddDimensionProperties(stringBuilder, settings);
            AddAxisName(stringBuilder);

            return stringBuilder.ToString();
        }

        protected void AddDisctinct(StringBuilder stringBuilder, MdxSettings settings)
        {
            // Index 0 reads the column options, and every other index, including the filter axis,
            // reads the row options. The next two methods follow the same rule.
            bool addDistinct = AxisIndex == 0 ? settings.AddDistinctOnColumns : settings.AddDistinctOnRows;

            if (addDistinct)
            {
                stringBuilder.Insert(0, "Distinct(");
                stringBuilder.Append(")");
            }
        }

        protected void AddNonEmpty(StringBuilder stringBuilder, MdxSettings settings)
        {
            bool nonEmpty = AxisIndex == 0 ? settings.NonEmptyOnColumns : settings.NonEmptyOnRows;

            if (nonEmpty)
            {
                stringBuilder.Insert(0, Environment.NewLine);
                stringBuilder.Insert(0, "NON EMPTY");
            }
        }

        protected void AddDimensionProperties(StringBuilder stringBuilder, MdxSettings settings)
        {
            bool dimPropertiesDefined = AxisIndex == 0 ? settings.AddDimensionPropertiesOnColumns : settings.AddDimensionPropertiesOnRows;
            if (dimPropertiesDefined)
            {
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.Append("DIMENSION PROPERTIES");
                IList<string> dimProperties = AxisIndex == 0 ? settings.DimensionPropertiesOnColumns : settings.DimensionPropertiesOnRows;
                
                bool isFirst = false;
                // Each property starts a new line, and each one after the first is prefixed with a
                // comma, so two properties give lines P1 and ,P2.
                foreach (string dimProperty in dimProperties)
                {
                    stringBuilder.Append(Environment.NewLine);
                    if (isFirst)
                    {
                        stringBuilder.Append(",");
                    }
                    stringBuilder.Append(dimProperty);
                    isFirst = true;
                }
            }
        }

        protected void AddAxisName(StringBuilder stringBuilder)
        {
            // Only columns (0) and rows (1) get an ON clause; index 2 and higher produce none.
            if (AxisIndex < 2)
            {
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.Append("ON " + _axisNames[AxisIndex]);
            }
        }
    }
}
