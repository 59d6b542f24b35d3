namespace Synetors.Documents.OfficeOpenXml.Core {
    #region Using Directives

    using System;
    using Synetors.Documents.Core;

    #endregion //Using Directives

	/// <summary>
	/// Represents the value for the ST_TrueFalseBlank data type.
	/// The elements which use this value are as follows:
    /// 1) None
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// The data type is defined in section and ISO/IEC 29500-4:2008 Transitional Migration Features. 
	/// </p>
	/// </remarks>
	/// <remarks>
    /// <para class="note">The maximum allowable value is 'True', the minimum allowable value is 'False'.</para>
	/// </remarks>
    [Serializable]
    internal struct ST_TrueFalseBlank
    {
        #region Private Members

        private readonly bool _value;

        #endregion // Private Members

        #region Constructor

        /// <summary>
        /// Constructor for the ST_TrueFalseBlank type.
        /// </summary>
        /// <param name="value">Sets the value of the ST_TrueFalseBlank instance.</param>	
        public ST_TrueFalseBlank( bool value )
        {
            _value = value;
        }

        #endregion // Constructor

        #region Methods

        /// <summary>
        /// Gets an instance of the ST_TrueFalseBlank type having the value 'False'.
        /// </summary>
        public static readonly ST_TrueFalseBlank False = new ST_TrueFalseBlank(false);

        /// <summary>
        /// Gets an instance of the ST_TrueFalseBlank type having the value 'True'.
        /// </summary>
        public static readonly ST_TrueFalseBlank True = new ST_TrueFalseBlank(true);

        #region ParseBool

        /// <summary>
        /// Parses a string representation and creates a ST_TrueFalseBlank instance
        /// </summary>
        /// <param name="value">String representation of the value for the ST_TrueFalseBlank element.</param>	
        /// <returns>An instance of ST_TrueFalseBlank type</returns>
        public static bool ParseBool(string value)
        {
            // A null or empty attribute value counts as true. This is the "blank" case that gives
            // the type its name.
            if (string.IsNullOrEmpty(value))
                return true;

            // "t", "true", "True", "f", "false" and "False" are accepted; anything else throws a
            // format exception.
            switch (value)
            {
                case "t":
                case "true":
                case "True":
                    {
                        return true;
                    }

                case "f":
                case "false":
                case "False":
                    {
                        return false;
                    }
                default:
                    {
                        throw Utilities.CreateFormatException<ST_TrueFalseBlank>(value);
                    }
            }

        }
        #endregion //ParseBool

        #region ToString

        /// <summary>
        /// Returns the string representation of the current instance.
        /// </summary>
        /// <returns>The value as a string.</returns>
        public override string ToString()
        {
            // True is written as an empty string and false as "False". ParseBool reads the empty
            // string back as true, so both values round-trip.
            return this._value ? string.Empty : "False";
        }

        #endregion // ToString

        #region ToString(ST_TrueFalseBlank)

        /// <summary>
        /// Returns the string representation of the current instance.
        /// </summary>
        /// <param name="value">An instance of the ST_TrueFalseBlank type.</param>
        /// <returns>The value as a string.</returns>
        public static string ToString(ST_TrueFalseBlank value)
        {
            return value.ToString();
        }

        #endregion // ToString(ST_TrueFalseBlank)

        #region ToString(Boolean)

        /// <summary>
        /// Writes a plain bool in the same form as an instance would, so true gives an empty
        /// string.
        /// </summary>
        public static string ToString(bool value)
        {
            return (value ? ST_TrueFalseBlank.True : ST_TrueFalseBlank.False).ToString();
        }

        #endregion //ToString(Boolean)


        #endregion // Methods
    } // End class ST_TrueFalseBlank
}
