/*
 * Holds one legend value together with how it should be shown: prefixes and suffixes by sign,
 * fraction limits, which number formats are allowed, colour options, and the member path, label,
 * symbol and unit the value comes from. The constructor sets the defaults, and
 * DataLegendSeriesContext keys entries by ValueType and orders them by Index.
 */
using System;
using System.Windows.Media;

namespace Synetors.Controls.Charts
{
    [System.Runtime.CompilerServices.WpfIgnoreWidgetAttribute]
    [System.Runtime.CompilerServices.WidgetCreatableNonLeaf()]
    [System.Runtime.CompilerServices.WidgetAttribute()]
    public class DataLegendSeriesValueInfo
    {
        #region Constructor 

        public DataLegendSeriesValueInfo()
        {
            // Labels and units are allowed and the entry is not excluded until a caller says
            // otherwise.
            this.AllowLabels = true;
            this.AllowUnits = true;
            this.IsExcludeByDefault = false;

            // Affixes and the symbol start as empty strings rather than null, while MemberPath,
            // MemberLabel and MemberUnit stay null.
            this.ValueNegativePrefix = "";
            this.ValueNegativeSuffix = "";
            this.ValuePositivePrefix = "";
            this.ValuePositiveSuffix = "";

            this.MemberSymbol = "";

            // -1 in both fraction limits is the unset value.
            this.FormatMinFractions = -1;
            this.FormatMaxFractions = -1;

            this.FormatUsePositiveColor =
            this.FormatUseNegativeColor = false;

            // Every format kind is permitted by default, while positive and negative colouring
            // start off.
            this.FormatAllowCurrency =
            this.FormatAllowPercent =
            this.FormatAllowDecimal =
            this.FormatAllowInteger =
            this.FormatAllowAbbreviation = true;

            // No series brush until one is assigned.
            this.FormatWithSeriesColor = null;
        }


        #endregion //Constructor

        #region Properties

        public double Value
        {
            get;
            set;
        }

        public string ValueNegativePrefix
        {
            get;
            set;
        }

        public string ValueNegativeSuffix
        {
            get;
            set;
        }

        public string ValuePositivePrefix
        {
            get;
            set;
        }

        public string ValuePositiveSuffix
        {
            get;
            set;
        }

        public Brush FormatWithSeriesColor
        {
            get;
            set;
        }

        public int FormatMinFractions
        {
            get;
            set;
        }

        public int FormatMaxFractions
        {
            get;
            set;
        }

        public bool FormatUsePositiveColor
        {
            get;
            set;
        }

        public bool FormatUseNegativeColor
        {
            get;
            set;
        }

        public bool FormatAllowCurrency
        {
            get;
            set;
        }

        public bool FormatAllowPercent
        {
            get;
            set;
        }

        public bool FormatAllowDecimal
        {
            get;
            set;
        }

        public bool FormatAllowInteger
        {
            get;
            set;
        }

        public bool FormatAllowAbbreviation
        {
            get;
            set;
        }

        public DataLegendSeriesValueType ValueType
        {
            get;
            set;
        }

        /// <summary>
        /// Position key used by DataLegendSeriesContext, where -1 marks an entry that needs a new
        /// index on insert; the constructor leaves it at the int default 0, as it does OrderIndex.
        /// </summary>
        public int Index
        {
            get;
            set;
        }

        public int OrderIndex
        {
            get;
            set;
        }

        public bool IsExcludeByDefault
        {
            get;
            set;
        }

        


        public bool AllowUnits
        {
            get;
            set;
        }

        public bool AllowLabels
        {
            get;
            set;
        }

        public string MemberPath
        {
            get;
            set;
        }

        public string MemberLabel
        {
            get;
            set;
        }

        public string MemberSymbol
        {
            get;
            set;
        }

        public string MemberUnit
        {
            get;
            set;
        }



        #endregion //Properties

        #region Methods

        public string ToString()
        {
            string retvalue = "";

            // MemberPath takes precedence over MemberLabel; with neither set the result is just
            // the number, and path "Close" with value 12.5 gives "Close: 12.5", the number
            // converted with the current culture.
            if (!String.IsNullOrEmpty(this.MemberPath))
                retvalue += this.MemberPath + ": ";
            else if (!String.IsNullOrEmpty(this.MemberLabel))
                retvalue += this.MemberLabel + ": ";

            retvalue += this.Value;

            return retvalue;
        }


        #endregion //Methods
    }
}
