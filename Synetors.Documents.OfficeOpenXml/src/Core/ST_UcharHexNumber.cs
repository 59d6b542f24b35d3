namespace Synetors.Documents.OfficeOpenXml.Core
{
	#region Using Directives

	using System;

	#endregion//Using Directives

	/// <summary>
	/// Represents the value for the ST_UcharHexNumber data type.
	/// The elements which use this value are as follows:
	/// 1) lnNumType/@countBy
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// The data type is defined in Section and ISO/IEC 29500-4:2008 Transitional Migration Features. 
	/// </p>
	/// </remarks>
	/// <remarks>
	/// <para class="note">The maximum allowable value is 'FF', the minimum allowable value is '00'.</para>
	/// </remarks>
    [Serializable]
    internal struct ST_UcharHexNumber
	{
        #region Private Members

        private readonly byte _value;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Constructor for the ST_UcharHexNumber type.
		/// </summary>
		/// <param name="value">Sets the value of the ST_UcharHexNumber instance.</param>	
		public ST_UcharHexNumber( byte value )
		{
			_value = value;
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Parses a string representation and creates a ST_UcharHexNumber instance.
		/// </summary>
		/// <param name="value">String representation of the value for the ST_UcharHexNumber element.</param>	
		/// <returns>An instance of ST_UcharHexNumber type</returns>
		public static ST_UcharHexNumber Parse( string value )
		{
			// Two hex digits without any prefix, for example "1F" gives 31. Values above FF throw
			// an OverflowException.
			return byte.Parse( value, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture );
		}

		#region ToString
		/// <summary>
		/// Returns the string representation of the current instance.
		/// </summary>
		/// <returns>The value as a string.</returns>
		public override string ToString()
		{
			// Always zero-padded to two upper-case digits, so 10 is written as "0A".
			return _value.ToString("X2", System.Globalization.CultureInfo.InvariantCulture);
		}
		#endregion //ToString

		#endregion // Methods

		#region Operators
		/// <summary>
		/// Operator overload to convert byte type to ST_UcharHexNumber type
		/// </summary>
		/// <param name="value">An instance of byte type.</param>
		public static implicit operator ST_UcharHexNumber( byte value )
		{
			return new ST_UcharHexNumber(value);
		}

        /// <summary>
        /// Operator overload to convert ST_UcharHexNumber type to byte type
        /// </summary>
        /// <param name="value">An instance of ST_UcharHexNumber type.</param>
        public static implicit operator byte( ST_UcharHexNumber value )
        {
            return value._value;
        }
		#endregion // Operators

		#region Fields

		/// <summary>
		/// Gets an instance of the ST_UcharHexNumber type having an empty value.
		/// </summary>
		internal static readonly ST_UcharHexNumber Empty;

		#endregion // Fields
	} // End class ST_UcharHexNumber
}
