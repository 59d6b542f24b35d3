namespace Synetors.Documents.OfficeOpenXml.Core {
    #region Using Directives
    using System;
    #endregion//Using Directives
    /// <summary>
    /// Represents the value for the ST_TrueFalse data type.
    /// The elements which use this value are as follows:
    /// 1) None
    /// </summary>
    /// <remarks>
    /// <p class="body">
    /// The data type is defined in section and ISO/IEC 29500-4:2008 Transitional Migration Features. 
    /// </p>
    /// </remarks>
    /// <remarks>
    /// <para class="note">The maximum allowable value is 'true', the minimum allowable value is 'false'.</para>
    /// </remarks>
    [Serializable]
    internal struct ST_TrueFalse
    {
        #region Private Members

        private readonly bool _value;

        #endregion // Private Members

        #region Constructor

        /// <summary>
        /// Constructor for the ST_TrueFalse type.
        /// </summary>
        /// <param name="value">Sets the value of the ST_TrueFalse instance.</param>	
        public ST_TrueFalse( bool value )
        {
            _value = value;
        }

        #endregion // Constructor

        #region Methods

        /// <summary>
        /// Shared instances that Parse returns for "t" and "f". A default(ST_TrueFalse) also holds
        /// false.
        /// </summary>
        internal static readonly ST_TrueFalse False = new ST_TrueFalse(false);

        internal static readonly ST_TrueFalse True = new ST_TrueFalse(true);

        #region ParseBool
        /// <summary>
        /// Parses a string representation and creates a ST_TrueFalse instance.
        /// </summary>
        /// <param name="value">String representation of the value for the ST_TrueFalse element.</param>	
        /// <returns>An instance of ST_TrueFalse type</returns>
        public static ST_TrueFalse Parse(string value)
        {
            // Matches the exact tokens "t" and "f" first. Any other text goes to bool.Parse, which
            // accepts "true" or "false" in any case and throws for anything else, including null.
            switch (value)
            {
                case "t":
                    return True;

                case "f":
                    return False;

                default:
                    // The bool returned here becomes an ST_TrueFalse through the implicit
                    // conversion operator.
                    return bool.Parse(value);
                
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
            // Always writes the short form "t" or "f", so values read as "true" or "false" are
            // written back in the short form.
            return this._value ? "t" : "f"; 
        }
        #endregion //ToString

        #region ToString(ST_TrueFalse)

        /// <summary>
        /// Returns the string representation of the current instance.
        /// </summary>
        /// <returns>The value as a string.</returns>
        public static string ToString(ST_TrueFalse value)
        {
            return value.ToString();
        }

        #endregion // ToString(ST_TrueFalse)

        #endregion // Methods

        #region Operators
        /// <summary>
        /// Operator overload to convert ST_TrueFalse type to bool type
        /// </summary>
        /// <param name="value">An instance of ST_TrueFalse type.</param>
        public static implicit operator bool( ST_TrueFalse value )
        {
            return value._value;
        }
        /// <summary>
        /// Operator overload to convert bool type to ST_TrueFalse type.
        /// </summary>
        /// <param name="value">An instance of bool type.</param>    
        public static implicit operator ST_TrueFalse( bool value )
        {
            return new ST_TrueFalse(value);
        }
        #endregion // Operators
    } // End class ST_TrueFalse
}
