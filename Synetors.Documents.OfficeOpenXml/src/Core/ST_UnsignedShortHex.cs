namespace Synetors.Documents.OfficeOpenXml.Core
{
    #region Using Directives

    using System;

    #endregion//Using Directives

    /// <summary>
    /// Represents the value for the ST_UnsignedShortHex data type.
    /// </summary>
    /// <remarks>
    /// <p class="body">
    /// The data type is defined in section and ISO/IEC 29500-4:2008 Transitional Migration Features. 
    /// </p>
    /// </remarks>
    /// <remarks>
    /// <para class="note">The maximum allowable value is 'FFFF', the minimum allowable value is '0000'.</para>
    /// </remarks>
    [Serializable]
    internal struct ST_UnsignedShortHex
    {
        #region Private Members

        private readonly ushort _value;

        #endregion // Private Members

        #region Constructor

        /// <summary>
        /// Constructor for the ST_UnsignedShortHex type.
        /// </summary>
        /// <param name="value">Sets the value of the ST_UnsignedShortHex instance.</param>	
        public ST_UnsignedShortHex( ushort value )
        {
            _value = value;
        }

        #endregion // Constructor

        #region Methods

        #region Parse
        
        /// <summary>
        /// Parses a string representation of a ST_UnsignedShortHex value.
        /// </summary>
        /// <param name="value">String representation of the value for the ST_UnsignedShortHex element.</param>	
        /// <returns>The parsed value</returns>
        public static ushort ParseUShort(string value)
        {
            // Hex digits only. For example "00FF" gives 255, and a value above FFFF throws an
            // OverflowException.
            return ushort.Parse(value, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parses a string representation and creates a ST_UnsignedShortHex instance.
        /// </summary>
        /// <param name="value">String representation of the value for the ST_UnsignedShortHex element.</param>	
        /// <returns>An instance of ST_UnsignedShortHex type</returns>
        public static ST_UnsignedShortHex Parse(string value)
        {
            return new ST_UnsignedShortHex( ParseUShort(value) );
        }
        #endregion //Parse

        #region ToString
        /// <summary>
        /// Returns the string representation of the current instance.
        /// </summary>
        /// <returns>The value as a string.</returns>
        public override string ToString()
        {
            // Always four upper-case digits, so 255 is written as "00FF".
            return this._value.ToString("X4", System.Globalization.CultureInfo.InvariantCulture);
        }
        #endregion //ToString

        #region ToUnsignedShort

        public ushort ToUnsignedShort()
        {
            return this._value;
        }

        #endregion //ToUnsignedShort

        #endregion // Methods

        #region Fields

        /// <summary>
        /// Gets an instance of the ST_UnsignedShortHex type having an empty value.
        /// </summary>
        internal static readonly ST_UnsignedShortHex Empty;

        #endregion // Fields
    } // End class ST_UnsignedShortHex
}
