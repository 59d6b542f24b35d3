namespace Synetors.Documents.OfficeOpenXml.Core {
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using Synetors.Documents.Core;
    #endregion//Using Directives
    /// <summary>
    /// Represents the value for the ST_TwipsMeasure data type.
    /// The elements which use this value are as follows:
    /// 1) None
    /// </summary>
    /// <remarks>
    /// <p class="body">
    /// The data type is defined in section and ISO/IEC 29500-4:2008 Transitional Migration Features. 
    /// </p>
    /// </remarks>
    /// <remarks>
    /// <para class="note">The maximum allowable value is 'None', the minimum allowable value is 'None'.</para>
    /// </remarks>
    [Serializable]
    internal struct ST_TwipsMeasure
    {
        #region Private Members

        /// <summary>
        /// At most one of these two fields is set, chosen by the constructor used. When both are
        /// null, as in default(ST_TwipsMeasure), ToString gives an empty string and GetTwips gives
        /// 0.
        /// </summary>
        private readonly ST_UnsignedDecimalNumber? _value1;
        private readonly ST_PositiveUniversalMeasure? _value2;

        #endregion // Private Members

        #region Constructor

        /// <summary>
        /// Constructor for the ST_TwipsMeasure type.
        /// </summary>
        /// <param name="value">Sets the value of the ST_TwipsMeasure instance.</param>	
        public ST_TwipsMeasure(double value)
            : this((ST_UnsignedDecimalNumber)(ulong)Utilities.MidpointRoundingAwayFromZero(value))
        {
        }

        public ST_TwipsMeasure(ST_UnsignedDecimalNumber value)
        {
            _value1 = value;
            _value2 = null;
        }

        public ST_TwipsMeasure(ST_PositiveUniversalMeasure value)
        {
            _value1 = null;
            _value2 = value;
        }

        #endregion // Constructor

        #region Methods

        #region ToString
        /// <summary>
        /// Returns the string representation of the current instance.
        /// </summary>
        /// <returns>The value as a string.</returns>
        public override string ToString()
        {
            if (_value1 != null)
                return _value1.ToString();
            if (_value2 != null)
                return _value2.ToString();
            return string.Empty;
        }
        #endregion //ToString

        /// <summary>
        /// A plain number is already in twips. A universal measure with units converts itself
        /// through its own GetTwips.
        /// </summary>
        public double GetTwips()
        {
            if (_value1 != null)
                return (int)(ulong)_value1.GetValueOrDefault();
            
            if( _value2 != null)
                return _value2.GetValueOrDefault().GetTwips();

            return 0;
        }

        #region Parse(string)

        /// <summary>
        /// Parses the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static ST_TwipsMeasure Parse(string value)
        {
            // A plain unsigned integer is tried first. Text with a unit suffix fails that parse
            // and falls through to the universal measure.
            ST_UnsignedDecimalNumber? d1 = ST_UnsignedDecimalNumber.TryParse(value);
            if (d1 != null)
                return new ST_TwipsMeasure(d1.GetValueOrDefault());

            ST_PositiveUniversalMeasure? d2 = ST_PositiveUniversalMeasure.TryParse(value);
            if (d2 != null)
                return new ST_TwipsMeasure(d2.GetValueOrDefault());

            throw Utilities.CreateFormatException<ST_TwipsMeasure>(value);
        }

        #endregion //Parse(string)

        #endregion // Methods
    } // End class ST_TwipsMeasure
}
