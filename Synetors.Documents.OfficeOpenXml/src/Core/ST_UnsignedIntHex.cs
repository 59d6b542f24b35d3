namespace Synetors.Documents.OfficeOpenXml.Core
{
	#region Using Directives

	using System;

	#endregion//Using Directives

	/// <summary>
	/// Represents the value for the ST_UnsignedIntHex data type.
	/// The elements which use this value are as follows:
	/// 1) rsids/@val
	/// 2) _rsidR
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// The data type is defined in section and ISO/IEC 29500-4:2008 Transitional Migration Features. 
	/// </p>
	/// </remarks>
	/// <remarks>
	/// <para class="note">The maximum allowable value is 'FFFFFFFF', the minimum allowable value is '00000000'.</para>
	/// </remarks>
    [Serializable]
    internal struct ST_UnsignedIntHex
	{
		#region Private Members

		private readonly uint _value;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Constructor for the ST_UnsignedIntHex type.
		/// </summary>
		/// <param name="value">Sets the value of the ST_UnsignedIntHex instance.</param>	
		public ST_UnsignedIntHex( uint value )
		{
			_value = value;
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Parses a string representation and creates a ST_UnsignedIntHex instance.
		/// </summary>
		/// <param name="value">String representation of the value for the ST_UnsignedIntHex element.</param>	
		/// <returns>An instance of ST_UnsignedIntHex type</returns>
		public static ST_UnsignedIntHex Parse( string value )
		{
			// Hex digits only, with no "0x" prefix. "0000000A" gives 10, and more than eight
			// significant digits overflows.
			return uint.Parse( value, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture );
		}

		#region ToString
		/// <summary>
		/// Returns the string representation of the current instance.
		/// </summary>
		/// <returns>The value as a string.</returns>
		public override string ToString()
		{
            // The value needs to be formatted to be 8 characters.
            return this._value.ToString("X8", System.Globalization.CultureInfo.InvariantCulture);
		}
		#endregion //ToString

		#endregion // Methods

		#region Operators
		/// <summary>
		/// Operator overload to convert uint type to ST_UnsignedIntHex type
		/// </summary>
		/// <param name="value">An instance of uint type.</param>
		public static implicit operator ST_UnsignedIntHex( uint value )
		{
			return new ST_UnsignedIntHex(value);
		}

        /// <summary>
		/// Operator overload to convert ST_UnsignedIntHex type to uint type
		/// </summary>
		/// <param name="value">An instance of ST_UnsignedIntHex type.</param>
		public static implicit operator uint(ST_UnsignedIntHex value)
		{
			return value._value;
		}
		#endregion // Operators

		#region Fields

		/// <summary>
		/// Gets an instance of the ST_UnsignedIntHex type having an empty value.
		/// </summary>
		internal static readonly ST_UnsignedIntHex Empty;

		#endregion // Fields
	} // End class ST_UnsignedIntHex
}
