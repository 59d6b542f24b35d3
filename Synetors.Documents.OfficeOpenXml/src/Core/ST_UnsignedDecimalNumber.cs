namespace Synetors.Documents.OfficeOpenXml.Core
{
	#region Using Directives

	using System;

	#endregion//Using Directives

	/// <summary>
	/// Represents the value for the ST_UnsignedDecimalNumber data type.
	/// The elements which use this value are as follows:
	/// 1) rFonts/@w14:val - This normally is supposed to be a ST_Wingdings value.
    /// 2) ext/@version
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// The data type is defined in section and ISO/IEC 29500-4:2008 Transitional Migration Features. 
	/// </p>
	/// </remarks>
	/// <remarks>
	/// <para class="note">The maximum allowable value is '18446744073709551615', the minimum allowable value is '0'.</para>
	/// </remarks>
    [Serializable]
    internal struct ST_UnsignedDecimalNumber
	{
		#region Private Members

		private readonly ulong _value;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Constructor for the ST_UnsignedDecimalNumber type.
		/// </summary>
		/// <param name="value">Sets the value of the ST_UnsignedDecimalNumber instance.</param>	
		public ST_UnsignedDecimalNumber( ulong value )
		{
			_value = value;
		}

		#endregion // Constructor

		#region Methods

		#region TryParse
		/// <summary>
		/// Parses a string representation and creates a ST_UnsignedDecimalNumber instance.
		/// </summary>
		/// <param name="value">String representation of the value for the ST_UnsignedDecimalNumber element.</param>	
		/// <returns>An instance of ST_UnsignedDecimalNumber type</returns>
        public static ST_UnsignedDecimalNumber? TryParse(string value)
		{
            ulong i;
            // Integer style allows leading and trailing white space and a leading sign. A negative
            // value, an empty string, null or a value above ulong.MaxValue returns null instead of
            // throwing.
            if( ulong.TryParse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out i) )
			    return (ST_UnsignedDecimalNumber)i;

            return null;
		}
		#endregion //TryParse

		#region ToString
		/// <summary>
		/// Returns the string representation of the current instance.
		/// </summary>
		/// <returns>The value as a string.</returns>
		public override string ToString()
		{
			return this._value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
		#endregion //ToString

		#endregion // Methods

		#region Operators
		/// <summary>
		/// Operator overload to convert ST_UnsignedDecimalNumber type to ulong type
		/// </summary>
		/// <param name="value">An instance of ST_UnsignedDecimalNumber type.</param>
		public static implicit operator ulong( ST_UnsignedDecimalNumber value )
		{
			return value._value;
		}
		/// <summary>
		/// Operator overload to convert ulong type to ST_UnsignedDecimalNumber type.
		/// </summary>
		/// <param name="value">An instance of ulong type.</param>    
		public static implicit operator ST_UnsignedDecimalNumber( ulong value )
		{
			return new ST_UnsignedDecimalNumber(value);
		}
		#endregion // Operators

        #region Fields

        /// <summary>
        /// Gets an instance of the ST_UnsignedDecimalNumber type having an empty value.
        /// </summary>
        internal static readonly ST_UnsignedDecimalNumber Empty;

        #endregion // Fields
    } // End class ST_UnsignedDecimalNumber
}
