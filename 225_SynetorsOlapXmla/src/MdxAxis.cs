/*
 * Builds the text of one MDX query axis from its sets and the axis settings. GetMdxExpression
 * joins the enabled sets and braces them when the list holds more than one set. It then applies
 * Distinct, NON EMPTY, DIMENSION PROPERTIES and the ON clause, in that order. MdxExpression caches
 * the result, and AddSet or a change of AxisIndex clears the cache. Changes to MdxSettings or
 * inside a set don't clear it, so RebuildExpression is the way to force a fresh build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Converts an IAxis to a Axis block in the MDX statement.
    /// </summary>
    public class MdxAxis : IMdxAxis
    {
        #region Members

        private IList<IMdxSet> _setsList;
        private ReadOnlyCollection<IMdxSet> _sets;
         
        private bool _isExpressionReady = false;
        private string _expression;

        private int _axisIndex;
        /// <summary>
        /// The axis order.
        /// </summary>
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

        /// <summary>
        /// Axis keywords indexed by AxisIndex in AddAxisName: 0 is COLUMNS, 1 is ROWS.
        /// </summary>
        private readonly string[] _axisNames = new string[] { "COLUMNS", "ROWS", "PAGES" };

        #endregion // Members
        #region Constructor

        public MdxAxis(int axisIndex)
            : this(axisIndex, new MdxDimensionAxisSettings())
        {
        }

        /// <summary>
        /// A null settings argument falls back to default dimension axis settings, so MdxSettings
        /// is non-null after construction.
        /// </summary>
        public MdxAxis(int axisIndex, MdxAxisSettings settings)
        {

            this.AxisIndex = axisIndex;
            this.MdxSettings = settings != null ? settings : new MdxDimensionAxisSettings();

            _setsList = new List<IMdxSet>();
            // The read-only view wraps _setsList rather than copying it, so Sets shows every later
            // AddSet.
            _sets = new ReadOnlyCollection<IMdxSet>(_setsList);
        }

        #endregion // Constructor
        #region properties

        public MdxAxisSettings MdxSettings { get; set; }

        /// <summary>
        /// Null when MdxSettings holds a different MdxAxisSettings type; GetMdxExpression passes
        /// this value to each of its Add steps.
        /// </summary>
        protected MdxDimensionAxisSettings MdxDimensionAxisSettings { get { return this.MdxSettings as MdxDimensionAxisSettings; } }

        public ReadOnlyCollection<IMdxSet> Sets { get { return _sets; } } 

        #endregion // properties
        #region IMdxExpression Members

        public string MdxExpression
        {
            get
            {
                if (_isExpressionReady == false)
                {
                    _expression = GetMdxExpression();
                    _isExpressionReady = true;
                }
                return _expression;
            }
        }

        public void RebuildExpression()
        {
            this._expression = this.GetMdxExpression();
            this._isExpressionReady = true;
        }

        #endregion // IMdxExpression Members

        #region methods

        public IEnumerable<IMdxSet> GetMdxSets()
        {
            foreach (IMdxSet set in _sets)
            {
                yield return set;
            }
        }

        public void AddSet(IMdxSet mdxSet)
        {
            _setsList.Add(mdxSet);
            _isExpressionReady = false;
        }

        #endregion // methods

        #region protected methods

        /// <summary>
        /// Example: enabled sets A and B, with Distinct and NonEmpty on and AxisIndex 1, give NON
        /// EMPTY, then Distinct({A,\nB}), then ON ROWS, each on its own line.
        /// </summary>
        protected virtual string GetMdxExpression()
        {
            var expression = new StringBuilder();

            // Despite its name, the flag turns true once a set has been written, and then each
            // later set starts with a comma and a line break.
            bool isFirst = false;
            foreach (IMdxSet set in this.Sets)
            {
                // Disabled sets are left out of the text but still count toward Sets.Count in the
                // brace check below.
                if (set.IsEnabled == false)
                {
                    continue;
                } 
                if (isFirst)
                {
                    expression.Append(",");
                    expression.Append(Environment.NewLine);
                }
                expression.Append(set.MdxExpression);
                isFirst = true;
            }
 
            if (Sets.Count > 1)
            {
                expression.Insert(0, "{");
                expression.Append("}");
            }

            AddDisctinct(expression, this.MdxDimensionAxisSettings);
            // NON EMPTY is prefixed after Distinct so that it stays outside the Distinct( ) call.
            AddNonEmpty(expression, this.MdxDimensionAxisSettings);
            AddDimensionProperties(expression, this.MdxDimensionAxisSettings);
            AddAxisName(expression);

            return expression.ToString();
        }

        protected void AddDisctinct(StringBuilder stringBuilder, MdxDimensionAxisSettings settings)
        {
            if (settings.Distinct)
            {
                stringBuilder.Insert(0, "Distinct(");
                stringBuilder.Append(")");
            }
        }

        protected void AddNonEmpty(StringBuilder stringBuilder, MdxDimensionAxisSettings settings)
        {
            if (settings.NonEmpty)
            {
                stringBuilder.Insert(0, Environment.NewLine);
                stringBuilder.Insert(0, "NON EMPTY");
            }
        }

        /// <summary>
        /// Each property goes on its own line after DIMENSION PROPERTIES, the second and later ones
        /// with a leading comma: P1, then ,P2.
        /// </summary>
        protected void AddDimensionProperties(StringBuilder stringBuilder, MdxDimensionAxisSettings settings)
        {
            if (settings.AddDimensionProperties)
            {
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.Append("DIMENSION PROPERTIES");
                IList<string> dimensionProperties = settings.DimensionProperties;
                var isFirst = false;
                foreach (string prop in dimensionProperties)
                {
                    stringBuilder.Append(Environment.NewLine);
                    if (isFirst)
                    {
                        stringBuilder.Append(",");
                    }
                    stringBuilder.Append(prop);
                    isFirst = true;
                }
            }
        }

        /// <summary>
        /// Only axis indexes below 2 get an ON clause.
        /// </summary>
        protected void AddAxisName(StringBuilder stringBuilder)
        {
            if (AxisIndex < 2)
            { 
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.Append("ON " + _axisNames[this.AxisIndex]);
            }
        }

        #endregion // protected methods
    }
}
