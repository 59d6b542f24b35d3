namespace Synetors.Calculations.Engine
{
    using System;
    using System.Globalization;
    using System.Diagnostics;

	/// <summary>
	/// CalculationValue encapsulates a value within a cell. 
	/// Use CalculationValue to determine a value type, convert a value, examine a value
	/// for <see cref="Synetors.Calculations.Engine.CalculationErrorValue">errors</see>, or compare two values 
	/// using the <see cref="IsSameValue"/> method.
	/// </summary> 
    public class CalculationValue : IConvertible, IComparable
    {
		/// <summary>
		/// CalculationValue that represents null. 
		/// </summary>
		internal static readonly CalculationValue Empty = new CalculationValue();

		/// <summary>
		/// The number of days between excel's 'temporal' origin of 1-1-1900 and the 
		/// temporal origin of the 1904 date system that was introduced in Excel 2004 for Macintosh.
		/// </summary> 
		private const double OffsetFor1904DateSystem = 1462d;

		// Configures compatibility with Excel in value comparisons.
		//
		internal const bool UseExcelValueCompatibility = false;

		// Configures compatibility with Excel functions.
		//
		internal const bool UseExcelFunctionCompatibility = true;

		/// <summary>
		/// Never holds an Exception, because the constructor converts one into a
		/// CalculationErrorValue.
		/// </summary>
		private object	value;

		/// <summary>
        /// Create an instance of a CalculationValue.
        /// </summary>     
        /// <param name="value">A value object to encapsulate.</param>
		/// <remarks>
		/// <para class="body">Note: if an error is encountered when resolving a value, an error value (CalculationErrorValue) 
		/// is returned. You can use the CalculationValue.IsError property to check for errors. </para>
		/// </remarks>      
		public CalculationValue( object value ) 
        {
			// Exceptions passed as values become error values here, so callers see them through
			// IsError instead of a throw.
			if ( value is Exception )
				this.ExceptionHandler( (Exception)value );
			else		
				this.value = value;
        }

		/// <summary>
		/// Instanstiates CalculationValue. 
		/// </summary>
		public CalculationValue( ) : this( null )
		{
		}

		/// <summary>
		/// Converts the value to an integer.
		/// </summary>
		/// <returns>An integer.</returns>
        public int ToInt()
        {
            return this.ToInt(this.Culture);
        }

		/// <summary>
		/// Converts the value to an integer in a specified culture.
		/// </summary>
		/// <param name="provider">A culture.</param>      
		/// <returns>An integer.</returns>
        public int ToInt( IFormatProvider provider )
        {
            // The decimal cast truncates toward zero and throws OverflowException outside the
            // Int32 range; for example, 2.7 gives 2 and -2.7 gives -2.
            return (int)this.ToDecimal( provider );
        }

		/// <summary>
		/// CalcErrorException is checked first so its own error value is reused rather than
		/// wrapped. DivideByZeroException must come before ArithmeticException because it derives
		/// from it. Unmatched exceptions get the Value code.
		/// </summary>
		private void ExceptionHandler( Exception e )
		{
			// Note: the order of exception checking below is important. Make sure to 
			// check for derived exceptions before parent exceptions.
			if (e is CalcErrorException)
			    this.value = ( (CalcErrorException)e ).Value;
			else if ( e is System.DivideByZeroException )
				this.value = new CalculationErrorValue( CalculationErrorCode.Div, e.Message, e );
			else if ( e is ArithmeticException )
				this.value = new CalculationErrorValue( CalculationErrorCode.Num, e.Message, e );
			else if ( e is InvalidCastException )
				this.value = new CalculationErrorValue( CalculationErrorCode.Value, e.Message, e );
            else if ( e is FormatException)
				this.value = new CalculationErrorValue( CalculationErrorCode.Value, e.Message, e );
			else if ( e is CalculationValueException )
				this.value = new CalculationErrorValue( CalculationErrorCode.Value, e.Message, e );
			else if ( e is CalcNumberException )
				this.value = new CalculationErrorValue( CalculationErrorCode.Num, e.Message, e );
			else
				this.value = new CalculationErrorValue( CalculationErrorCode.Value, e.Message, e );
		}

		/// <summary>
		/// Converts the value to a reference.
		/// </summary>          
		/// <returns>A <see cref="ICalculationReference">ICalculationReference</see>.</returns>
		public ICalculationReference ToReference()
		{
			CalculationErrorValue errorValue;
			ICalculationReference reference = this.ToReference( true, out errorValue );
			if ( null != reference )
				return reference;

			// Fallback so callers always get a non-null reference; its Value resolves to a
			// Reference error.
			return new CalculationReferenceError( SR.GetString("Value_UCErrorCode_Reference"),
				SR.GetString("Error_InvalidReference") );
		}

		/// <summary>
		/// Converts the value to a reference.
		/// </summary>          
		/// <returns>A <see cref="ICalculationReference">ICalculationReference</see>.</returns>
		private ICalculationReference ToReference(bool willUseValueInCalculations, out CalculationErrorValue errorValue)
		{
			errorValue = null;

			ICalculationReference reference = this.ToReferenceHelper();
			
			return reference;
		}

		/// <summary>
		/// UCReference is unwrapped to its Reference before the general interface check. An error
		/// value raises its exception instead of returning, and any other value becomes a
		/// CalculationReferenceError.
		/// </summary>
		private ICalculationReference ToReferenceHelper()
		{
			if (this.value is UCReference)
				return ((UCReference)this.value).Reference;

			if (this.value is ICalculationReference)
				return (ICalculationReference)this.value;

			if (this.value is CalculationErrorValue)
				((CalculationErrorValue)this.value).RaiseException();
			else
				return new CalculationReferenceError( SR.GetString("Value_UCErrorCode_Reference"),
					SR.GetString("Error_InvalidReference") );

			return null;
		}

		/// <summary>
		/// Returns a <see cref="CalculationErrorValue">CalculationErrorValue</see> if the CalculationValue represents
		/// an error and null if there were no errors.
		/// </summary>
		/// <returns>A <see cref="CalculationErrorValue">CalculationErrorValue</see> if the CalculationValue represents
		/// an error and null if there were no errors.</returns>
		public CalculationErrorValue ToErrorValue()
		{
			object resolvedValue = this.GetResolvedValue( );

			return resolvedValue as CalculationErrorValue;			
		}

		/// <summary>
		/// Converts the value to a string.
		/// </summary>
		/// <returns>A string value.</returns>
		public override string ToString() 
		{
			return ToString(this.Culture);
		}

		/// <summary>
		/// Determines whether the value is a reference.
		/// </summary>
		/// <value><b>True</b> if the value is a reference, or <b>false</b> if it is not.</value>
		public bool IsReference 
		{  
		    get
			{
				// Only reference values qualify; plain values and error values return false
				// without raising.
				if (!(this.value is ICalculationReference))
					return false;

				CalculationErrorValue errorValue;
				return null != this.ToReference(false, out errorValue);
			}
        }

		/// <summary>
		/// Determines whether the value is an error.
		/// </summary>
		/// <value><b>True</b> if the value is an error, or <b>false</b> if it is not.</value>     
		public bool IsError
		{
			get 
			{
				// The caller is only querying the value, so references are not resolved
				// for use in calculations.
				//
				object resolvedValue = this.GetResolvedValue( false );

				return IsErrorHelper(resolvedValue);
			}
		}

		internal static bool IsErrorHelper(object resolvedValue)
		{
			return resolvedValue is CalculationErrorValue;
		}

		/// <summary>
		/// Determines whether the value is a NULL.
		/// </summary>
		/// <value><b>True</b> if the value is a NULL, or <b>false</b> if it is not.</value>
		public bool IsNull 
		{
			get
			{
				// Error values are returned rather than raised, so an error cell simply reports
				// false.
				object resolvedValue = this.GetResolvedValue( false, false );

				return IsNullHelper(resolvedValue);
			}
		}

		// Static helper to check for null.
		//
		internal static bool IsNullHelper( object resolvedValue )
		{
			// Null, DBNull and the empty string all count as empty, matching an empty cell; a
			// string of spaces does not.
			if ( null == resolvedValue || resolvedValue is DBNull )
				return true;

			return resolvedValue is string && ((string)resolvedValue).Length == 0;
		}

		/// <summary>
		/// Determines whether the value is <see cref="DBNull">DBNull</see>.
		/// </summary>
		/// <value><b>True</b> if the value is <see cref="DBNull">DBNull</see>, or <b>false</b> if it is not.</value>
		public bool IsDBNull 
		{
			get 
			{
				object resolvedValue = this.GetResolvedValue( false, false );

				return resolvedValue == System.DBNull.Value;
			}
		}

		/// <summary>
		/// Determines whether the value is a string.
		/// </summary>
		/// <value><b>True</b> if the value is a string, or <b>false</b> if it is not.</value>
		public bool IsString
		{
			get 
			{
				object resolvedValue = this.GetResolvedValue( false, false );

				return IsStringHelper( resolvedValue );
			}
		}

		// Static helper to check for string.
		//
		internal static bool IsStringHelper( object resolvedValue )
		{
			if ( resolvedValue is string )
				return true;

			IConvertible	convertible = resolvedValue as IConvertible;

			// Also true for any IConvertible that reports TypeCode.String.
			return null != convertible && TypeCode.String == convertible.GetTypeCode( );
		}

		/// <summary>
		/// Determines whether the value is <b>true</b> or <b>false</b>.
		/// </summary>
		/// <value><b>True</b> if the value is is <b>true</b> or <b>false</b>.</value>
		public bool IsBoolean 
		{
			get 
			{
				object resolvedValue = this.GetResolvedValue( false, false );

				return IsBooleanHelper( resolvedValue );
			}
		}

		// Static helper to check for boolean.
		//
		internal static bool IsBooleanHelper( object resolvedValue )
		{
			IConvertible convertible = resolvedValue as IConvertible;

			return null != convertible && TypeCode.Boolean == convertible.GetTypeCode( );
		}

		/// <summary>
		/// Determines whether the value is a DateTime object
		/// </summary>
		/// <value><b>True</b> if the value is a DateTime, or <b>false</b> if it is not.</value>
		public bool IsDateTime 
		{
			get 
			{
				object resolvedValue = this.GetResolvedValue( false, false );

				IConvertible convertible = resolvedValue as IConvertible;

				return null == convertible ? false : TypeCode.DateTime == convertible.GetTypeCode( );
			}
		}


		/// <summary>
		/// Gets the raw value
		/// </summary>
		public object Value
		{
			get { return this.value; } 
		}		

		/// <summary>
		/// Determines whether two CalculationValues are equal. This function
		/// uses IComparable interface to compare the values.
		/// </summary>
		/// <param name="x">The first value to compare.</param>       
		/// <param name="y">The second value to compare.</param>
		/// <returns><b>True</b> if the two objects are equal, or <b>false</b> if they are not.</returns> 
		public static bool AreValuesEqual( CalculationValue x, CalculationValue y )
		{
		    // Two null wrappers are equal; a null wrapper never equals a non-null one, even one
		    // holding null.
		    if ( x == null )
                return null == y;

		    if ( y == null )
		        return false;
            
		    object xvalue = x.GetResolvedValue( );
		    object yvalue = y.GetResolvedValue( );		    

		    // if the values objects are the same type then try to use the IComparable interface
		    if ( xvalue is IComparable && yvalue is IComparable && xvalue.GetType( ) == yvalue.GetType( ))
		        return ( (IComparable)xvalue ).CompareTo( yvalue ) == 0;

		    // do a best effort double comparison
		    double xdouble, ydouble;
		    // Mixed types go through double, so 1.0 and "1" are equal and an empty value equals 0.
		    // Two strings take the same-type branch above, so "1" and "1.0" are not equal.
		    if ( x.ToDouble( out xdouble ) && y.ToDouble( out ydouble ) )
		        return xdouble == ydouble;

		    // convert the values to strings otherwise and do a string comparison
		    return string.Equals( x.ToString( ), y.ToString( ) );
		}

		/// <summary>
		/// A non-CalculationValue argument throws InvalidCastException; a null argument compares as
		/// less than this.
		/// </summary>
		int IComparable.CompareTo(object value)
		{
			return this.CompareTo( (CalculationValue)value );
		}

		/// <summary>
		/// Gets a value indicating the order of two values.
		/// </summary>
		/// <param name="value">The value to be compared with the current value.</param>
		/// <returns>
		/// A value greater than zero indicates the first value is greater than the second value.
		/// A value of zero indicates that the values are the same.
		/// A value less than zero indicates the second value is greater than the first value.
		/// </returns>
		public int CompareTo(CalculationValue value)
		{
			return CompareTo(this, value);
		}

		/// <summary>
		/// Gets a value indicating the order of two values.
		/// </summary>
		/// <param name="x">The first value to compare.</param>
		/// <param name="y">The second value to compare.</param>
		/// <returns>
		/// A value greater than zero indicates the first value is greater than the second value.
		/// A value of zero indicates that the values are the same.
		/// A value less than zero indicates the second value is greater than the first value.
		/// </returns>
		public static int CompareTo(CalculationValue x, CalculationValue y)
		{
			// The same instance, including both null, compares equal.
			if (ReferenceEquals(x, y))
				return 0;

			// Sorting algorithm requires that null be less than anything.
			//
			if (ReferenceEquals(x, null))
				return -1;

			// Sorting algorithm requires that null be less than anything.
			//
			if (ReferenceEquals(y, null))
				return 1;

			return CompareToHelper(x, x.GetResolvedValue(), y, y.GetResolvedValue());
		}

		internal static int CompareToHelper(CalculationValue x, object resolvedXValue, CalculationValue y, object resolvedYValue)
		{
			CultureInfo culture = x.Culture;

			// Numbers, booleans, empty values and strings accepted by DoubleTryParse compare
			// numerically first; null and "" rank equal to 0. y is only converted if x succeeds.
			Exception exception;

			// Convert x and y to double.
			//
			if (x.ToDoubleHelper(resolvedXValue, out double doubleX, culture, out exception) &&
			    y.ToDoubleHelper(resolvedYValue, out double doubleY, culture, out exception))
			{
				// Normalize the doubles if they are close to one or the other.
				//
				doubleX = MathUtilities.RoundToExcelDisplayValue(doubleX);
				doubleY = MathUtilities.RoundToExcelDisplayValue(doubleY);

				// Compare the values.
				//
				return doubleX.CompareTo(doubleY);
			}

			if (null != resolvedXValue && null != resolvedYValue && resolvedXValue.GetType() == resolvedYValue.GetType())
			{
				IComparable comparable = resolvedXValue as IComparable;
				if (null != comparable)
					return comparable.CompareTo(resolvedYValue);
			}

			// Last resort: error values, and empty values against text, compare by their string
			// forms; an error value uses its display text and null uses "".
			string stringX = x.ToStringHelper(resolvedXValue, culture);
			string stringY = y.ToStringHelper(resolvedYValue, culture);
			return string.Compare(stringX, stringY);
		}

		/// <summary>
		/// Determines whether two CalculationValues are equal. This function
		/// uses IComparable interface to compare the values.
		/// </summary>
		/// <param name="value">The value <i>{this}</i> is compared to.</param>
		/// <returns><b>True</b> if the two objects are equal, or <b>false</b> if they are not.</returns>
		public bool IsSameValue(CalculationValue value)
		{
			return CalculationValue.AreValuesEqual(this, value);
		}

		/// <summary>
		/// Get value of the calculation value. If the value is a reference
		/// returns the Value property on which this calculation value is based.
		/// </summary>
		/// <returns>Any value that does not represent a reference.</returns>
		public object GetResolvedValue()
		{
			// Resolves for use in calculations but returns error values rather than raising them.
			return GetResolvedValue( true );
		}

		UInt64 System.IConvertible.ToUInt64(IFormatProvider provider)
		{
			// Decimal casts to unsigned types throw OverflowException for negative or out-of-range
			// values.
			return (UInt64)this.ToDecimal( provider );
		}

		sbyte System.IConvertible.ToSByte(IFormatProvider provider)
		{
			return (sbyte)this.ToDecimal( provider );
		}

		/// <summary>
		/// Converts the value to a double object.
		/// </summary>
		/// <returns><b>Double</b></returns>
		public double ToDouble( )
		{
			return ToDouble( this.Culture );
		}

		/// <summary>
		/// Converts the value to a double object based on a culture.
		/// </summary>
		/// <param name="provider">A culture.</param>      
		/// <returns>Returns a <b>Double</b></returns>
		public double ToDouble( IFormatProvider provider )
		{
			double				doubleValue;
			Exception			exception;
			bool				succeeded	= this.ToDouble(out doubleValue, provider, out exception);

			if (succeeded)
				return doubleValue;

			// A failure with no captured exception, such as a value that is not IConvertible like
			// an error value, becomes InvalidCastException.
			if (exception == null)
				throw new InvalidCastException();

			throw exception;
		}

		/// <summary>
		/// Converts the value to a double.
		/// </summary>          
		public bool ToDouble( out double result )             
		{
			Exception				exception;
			return this.ToDouble( out result, this.Culture, out exception );
		}

		private bool ToDouble( out double result, IFormatProvider provider, out Exception exception )
		{
			object resolvedValue	= this.GetResolvedValue( );
			return ToDoubleHelper(resolvedValue, out result, provider, out exception);
		}

		internal bool ToDoubleHelper( object resolvedValue, out double result, IFormatProvider provider, out Exception exception )
		{
			exception = null;

			if ( resolvedValue is Double )
			{
				result = (double)resolvedValue;
				return true;
			}

			// This must stay before the string branch so that "" becomes 0 instead of failing to
			// parse.
			if ( CalculationValue.IsNullHelper( resolvedValue ) )
			{
				// Null gets coerced to zero just as an empty cell does in engine.
				//
				result	= 0d;
				return true;
			}

			if (resolvedValue is string)
			{
				if (MathUtilities.DoubleTryParse((string)resolvedValue, provider, out result))
					return true;
				else
				{
					exception	= new FormatException();
					return false;
				}
			}

			try
			{
				// Conversion failures, such as a DateTime's InvalidCastException, are caught and
				// handed back rather than thrown. Values that are not IConvertible fail with no
				// exception.
				IConvertible convertible = resolvedValue as IConvertible;

				if ( null != convertible )
				{
					result = convertible.ToDouble( provider );
					return true;
				}
				else
					result = 0;
				
				return false;
			}
			catch ( Exception e )
			{
				exception	= e;
				result	= 0;
				return false;
			}
		}

		/// <summary>
		/// Converts the value to a DateTime.
		/// </summary>      
		/// <returns>Returns a DateTime.</returns>
		public DateTime ToDateTime()
		{
			return this.ToDateTime( this.Culture );
		}

		/// <summary>
		/// Converts the value to a DateTime in a specified culture.
		/// </summary>
		/// <param name="provider">A culture.</param>      
		/// <returns>Returns a DateTime.</returns>
        public DateTime ToDateTime( IFormatProvider provider )
        {
			DateTime		result;
			if ( !this.ToDateTimeHelper( provider, out result ) )
				throw new InvalidCastException();

			return result;
        }

		internal bool ToDateTimeHelper( IFormatProvider provider, out DateTime dateTime )
		{
			// Error values are raised as exceptions here rather than converted.
			object resolvedValue	= this.GetResolvedValue( true, true );	
			if ( resolvedValue is DateTime )
			{
				dateTime = (DateTime)resolvedValue;
				return true;
			}

			// An Int64 value is treated as ticks.
			//
			if ( resolvedValue is Int64 )
			{
				// Ticks outside DateTime's range report failure instead of throwing.
				try
				{
					dateTime = new DateTime( (Int64)resolvedValue );
					return true;
				}
				catch ( ArgumentOutOfRangeException )
				{
					dateTime = DateTime.MinValue;
					return false;
				}
			}

			if ( resolvedValue is IConvertible )
			{
				// Other IConvertible values may throw here. A double, for instance, throws
				// InvalidCastException rather than being read as a serial date; strings are parsed
				// with provider.
				dateTime		= ((IConvertible)resolvedValue).ToDateTime( provider );
				return true;
			}

			dateTime			= DateTime.MinValue;
			return false;
		}

		/// <summary>
		/// Converts the value to a <b>Single</b> object.
		/// </summary>
		/// <returns><b>Single</b></returns>
        public float ToSingle()
        {
            return this.ToSingle(this.Culture);
        }

		/// <summary>
		/// Converts the value to a <b>Single</b> value in specified culture.
		/// </summary>
		/// <param name="provider">A culture.</param>      
		/// <returns>Returns a <b>Single</b>.</returns>
        public float ToSingle( IFormatProvider provider )
        {
            return (float)this.ToDouble( provider );
        }

		/// <summary>
		/// Converts the value to a boolean object.
		/// </summary>
		/// <returns><b>Boolean</b></returns>
        public bool ToBoolean()
        {
            return this.ToBoolean(this.Culture);
        }

		/// <summary>
		/// Converts the value to a <b>Boolean</b> value in specified culture.
		/// </summary>
		/// <param name="provider">A culture.</param>      
		/// <returns>Returns a <b>Boolean</b>.</returns>
        public bool ToBoolean( IFormatProvider provider )
        {
			object resolvedValue	= this.GetResolvedValue( true, true );
			if (resolvedValue is bool)
				return (bool)resolvedValue;

			if ( CalculationValue.IsNullHelper( resolvedValue ) )
				return false;
			
			// try parsing the string
			//
			string resolvedString = resolvedValue as string;
			
			if (null != resolvedString && bool.TryParse(resolvedString, out bool resolvedBool) )
				return resolvedBool;

            return this.ToDouble(provider) != 0;
        }

		/// <summary>
		/// Converts the value to a integer.
		/// </summary>
		/// <returns><b>Int32</b></returns>
        public Int32 ToInt32()
        {
            return this.ToInt32(this.Culture);
        }

		/// <summary>
		/// Converts the value to a <b>Int32</b> value in specified culture.
		/// </summary>
		/// <param name="provider">A culture.</param>      
		/// <returns>Returns a <b>Int32</b>.</returns>
        public Int32 ToInt32( IFormatProvider provider )        
        {
            return (Int32)this.ToDecimal( provider );
        }

        UInt16 System.IConvertible.ToUInt16(IFormatProvider provider)
        {
            return (UInt16)this.ToDecimal(provider);
        }

		/// <summary>
		/// Converts the value to a <b>Short</b> value.
		/// </summary>
		/// <returns><b>Short</b></returns>
        public Int16 ToInt16()
        {
            return this.ToInt16(this.Culture);
        }

		/// <summary>
		/// Converts the value to a <b>Short</b> value in specified culture.
		/// </summary>
		/// <param name="provider">A culture.</param>      
		/// <returns>Returns a <b>Short</b>.</returns>
        public Int16 ToInt16(IFormatProvider provider)
        {
            return (Int16)this.ToDecimal(provider);
        }

		/// <summary>
		/// Converts the value to a string value in specified culture.
		/// </summary>
		/// <param name="provider">A culture.</param>      
		/// <returns>Returns a <b>String</b>.</returns>
        public string ToString( IFormatProvider provider )
        {
            object resolvedValue = this.GetResolvedValue( );
			return ToStringHelper(resolvedValue, provider);
        }

		internal string ToStringHelper(object resolvedValue, IFormatProvider provider)
		{
			// IConvertible is checked first, so DBNull formats as an empty string just like null.
			if (resolvedValue is IConvertible)
				return ((IConvertible)resolvedValue).ToString(provider);
			else if (resolvedValue is CalculationErrorValue)
				return ((CalculationErrorValue)resolvedValue).ToString();
			else if (resolvedValue is CalcErrorException)
				return ((CalcErrorException)resolvedValue).ToString();
			else if (resolvedValue == null)
				return "";
			else
				return resolvedValue.ToString();
        }

		/// <summary>
		/// Converts the value to a <b>Byte</b> value.
		/// </summary>
		/// <returns><b>Byte</b></returns>
        public byte ToByte()
        {
            return this.ToByte(this.Culture);
        }

		/// <summary>
		/// Converts the value to a <b>Byte</b> value in specified culture.
		/// </summary>
		/// <param name="provider">A culture.</param>      
		/// <returns>Returns a <b>Byte</b>.</returns>
        public byte ToByte(IFormatProvider provider)
        {
            return (byte)this.ToDecimal(provider);
        }


		/// <summary>
		/// Converts the value to a <b>Character</b> value.
		/// </summary>
		/// <returns><b>Character</b></returns>
        public char ToChar()
        {
            return this.ToChar(this.Culture);
        }

		/// <summary>
		/// Converts the value to a <b>Character</b> value in specified culture.
		/// </summary>
		/// <param name="provider">A culture.</param>      
		/// <returns>Returns a <b>Character</b>.</returns>
        public char ToChar(IFormatProvider provider)
        {
            object resolvedValue = this.GetResolvedValue(true, true);

            if (resolvedValue is IConvertible)
                return ((IConvertible)resolvedValue).ToChar(provider);

            throw new InvalidCastException();
        }

		/// <summary>
		/// Converts the value to a <b>Long</b> value.
		/// </summary>
		/// <returns><b>Long</b></returns>
        public long ToInt64()
        {
            return this.ToInt64(this.Culture);
        }

		/// <summary>
		/// Converts the value to a <b>Long</b> value in specified culture.
		/// </summary>
		/// <param name="provider">A culture.</param>      
		/// <returns>Returns a <b>Long</b>.</returns>
        public long ToInt64(IFormatProvider provider)
        {   
			object resolvedValue = this.GetResolvedValue(true, true);
            
			// DateTime maps to ticks, the inverse of ToDateTimeHelper reading Int64 as ticks, so
			// the two round-trip.
			if ( resolvedValue is DateTime )
				return ( (DateTime)resolvedValue ).Ticks;

            return (long)this.ToDecimal(provider);
        }

		/// <summary>
		/// Returns the value's type code
		/// </summary>
		/// <returns><b>TypeCode</b></returns>
        public TypeCode GetTypeCode()
        {
            object resolvedValue = this.GetResolvedValue(false);

            // Error values and other non-convertible results report Empty; nothing is raised here.
            if (resolvedValue == null || !(resolvedValue is IConvertible))
                return TypeCode.Empty;
            
            return ((IConvertible)resolvedValue).GetTypeCode();
        }

		/// <summary>
		/// Converts the value to a <b>Decimal</b> value.
		/// </summary>
		/// <returns><b>Decimal</b></returns>
        public Decimal ToDecimal()
        {
            return ToDecimal(this.Culture);
        }

		/// <summary>
		/// Converts the value to a <b>Decimal</b> value.
		/// </summary>          
		public bool ToDecimal( out Decimal result )
		{
			Exception			exception;
			return ToDecimalHelper( out result, this.Culture, out exception );           
		}

		/// <summary>
		/// Converts the value to a <b>Decimal</b> value. 
		/// </summary>  
		/// <param name="provider">A culture.</param>      
		/// <returns>Returns a <b>Decimal</b>.</returns>
		public Decimal ToDecimal( IFormatProvider provider )
		{
			decimal				decimalValue;
			Exception			exception;
			bool				succeeded	= ToDecimalHelper(out decimalValue, provider, out exception);
			
			if (succeeded)
				return decimalValue;

			if (exception == null)
				throw new InvalidCastException();

			throw exception;
		}

		private bool ToDecimalHelper( out Decimal result, IFormatProvider provider, out Exception exception )
		{
			exception = null;

			object resolvedValue = this.GetResolvedValue( true, true );

			// Empty values give 0 and never reach the IConvertible branch.
			if ( CalculationValue.IsNullHelper( resolvedValue ) )
			{
				result = 0;
				return true;
			}

			if ( resolvedValue is IConvertible )
			{
				try
				{
					result = ( (IConvertible)resolvedValue ).ToDecimal( provider );
					return true;
				}
				catch (FormatException e)
				{
					// Only FormatException is captured; InvalidCastException and OverflowException
					// from ToDecimal propagate to the caller.
					exception = e;
					result = 0;

					return false;
				}
			}

			result = 0;
			return false;
		}

		/// <summary>
		/// Converts the value to a type specified by the conversion based on the culture information. 
		/// </summary>
		/// <param name="conversionType">The type to which the value is to be converted.</param>
		/// <param name="provider">A culture.</param>      
		/// <returns>Returns an <b>Object</b>.</returns>
        public object ToType(Type conversionType, IFormatProvider provider)
        {
            object resolvedValue = this.GetResolvedValue(true, true);

            if (resolvedValue is IConvertible)
                return ((IConvertible)resolvedValue).ToType(conversionType, provider);

            throw new InvalidCastException();
        }

        UInt32 System.IConvertible.ToUInt32(IFormatProvider provider)
        {
            return (UInt32)this.ToDecimal(provider);
        }

		#region Static methods

		/// <summary>
		/// Converts a DateTime object to an Excel date.
		/// </summary>
		/// <param name="dateValue">DateTime value</param>
		/// <returns>A nullable double value representing an Excel date value</returns>
		public static Double? DateTimeToExcelDate(DateTime dateValue)
		{
			return DateTimeToExcelDate(dateValue, true);
		}

		#region DateTimeToExcelDate

		/// <summary>
		/// Converts a DateTime object to an Excel date.
		/// </summary>
		/// <param name="dateValue">DateTime value</param>
		/// <param name="shouldCorrect1900Dates">Will correct for fact that Excel thinks 1900 was a leap year.</param>
		/// <returns>A nullable double value representing an Excel date</returns>
		public static Double? DateTimeToExcelDate(DateTime dateValue, bool shouldCorrect1900Dates)
		{
			// Ticks of 0, which is DateTime.MinValue, is treated as no date.
			if (dateValue.Ticks == 0)
				return null;
			try
			{
				Double value = dateValue.ToOADate();

				bool correct1900 = shouldCorrect1900Dates;
				bool gotException = false;

				// Example: 1900-01-01 has OA date 2, and minus one gives Excel serial 1. From
				// 1900-03-01 (OA date 61) both systems agree, so no shift is applied.
				if (gotException == false && correct1900 && dateValue < new DateTime(1900, 3, 1))
					// Correction for Excel when you save a file and re-open it in a different program (or back in Excel),
					//   some dates will not be equal.  It's because excel thinks 1900 was a leap year.  This will return
					//   an Excel style date.
					value--;

				// Zero and negative results, meaning 1899-12-31 and earlier, have no Excel serial
				// and return null.
				if (gotException == false && value == 0)
					return null;

				if (value < 0)
				{
					return null;
				}
				else
					return value;
			}
			catch
			{
				// Any conversion failure also returns null.
				return null;
			}
		}
		#endregion //DateTimeToExcelDate

		/// <summary>
		/// Converts an Excel date value to a .Net DateTime.
		/// </summary>
		/// <param name="excelDate">The Excel date value.</param>
		/// <returns>The DateTime, or null if the value cannot be converted.</returns>
		public static DateTime? ExcelDateToDateTime(double excelDate)
		{
			return ExcelDateToDateTime(excelDate, true);
		}

		/// <summary>
		/// Converts an Excel date value to a .NET DateTime object.
		/// </summary>
		/// <param name="excelDate">The Excel date value.</param>
		/// <param name="shouldCorrect1900Dates">Will correct for fact that Excel thinks 1900 was a leap year.</param>
		/// <returns>The DateTime, or null if the value cannot be converted.</returns>
		public static DateTime? ExcelDateToDateTime(double excelDate, bool shouldCorrect1900Dates)
		{
			return ExcelDateToDateTime(excelDate, shouldCorrect1900Dates, false);
		}

		internal static DateTime? ExcelDateToDateTime(double excelDate, bool shouldCorrect1900Dates, bool allowDateBeforeMinimum)
		{
			DateTime dt;

			bool correct1900 = shouldCorrect1900Dates;

			try
			{
				dt = Utilities.DateTimeFromOADate(excelDate);
			}
			catch
			{
                return null;
			}

			// Only dates before 1900-03-01 are shifted. Those from 1899-12-31 on gain a day, so
			// 1899-12-31 becomes 1900-01-01, Excel's day 1. Earlier dates are left unchanged.
			if (correct1900 && dt < new DateTime(1900, 3, 1))
			{
				// If the value is >= 31-12-1899 00:00:00 then it is ok to adjust it
				// with 1
				//
				if (dt >= new DateTime(1899, 12, 31))		// cos 1 need to be added
					dt = dt.AddDays(1);
				
				// Correction for Excel when you save a file and re-open it in a different program (or back in Excel),
				//   some dates will not be equal.  It's because excel thinks 1900 was a leap year.  This will return
				//   an Excel style date
			}

			// Without allowDateBeforeMinimum, anything before 1900-01-01, such as 1899-12-30,
			// returns null.
			if (!allowDateBeforeMinimum)
			{
				if (dt < new DateTime(1900, 1, 1))
					return null;
			}

			return dt;
		}

		/// <summary>
		/// Converts an Excel date value to a .NET TimeSpan (time of day, ignoring date).
		/// </summary>
		/// <param name="excelDate">The Excel date value.</param>
		/// <returns>The time of day, or zero if the value cannot be converted.</returns>
		public static TimeSpan ExcelDateToTimeOfDay(double excelDate)
		{
			// Adding 1000 days moves a fraction in [0, 1) well past 1900-03-01, so neither the
			// leap-year shift nor the 1900-01-01 floor can alter or reject it; only the time of
			// day is kept. For example, 0.25 gives 06:00.
			DateTime? dt = ExcelDateToDateTime(1000d + excelDate);
			return dt.HasValue ? dt.Value.TimeOfDay : TimeSpan.Zero;
		}

		/// <summary>
		/// Converts a .NET TimeSpan to an Excel date value.
		/// </summary>
		/// <param name="timeValue">The time of day.</param>
		/// <returns>The fraction of a day represented by the time.</returns>
		public static double TimeOfDayToExcelDate(TimeSpan timeValue)
		{
			// Days are ignored: a TimeSpan of 1.06:00 gives 0.25, and 12:30 gives 0.5 + 30/1440 ≈
			// 0.5208.
			return timeValue.Hours / 24d + timeValue.Minutes / 1440d
				+ timeValue.Seconds / 86400d + timeValue.Milliseconds / 86400000d;
		}

		#endregion Static methods

		[Conditional("DEBUG")]
		private static void DebugFail(string message) 
		{ 
		}

		internal object GetResolvedValue(bool willUseValueInCalculations) 
		{
			return this.GetResolvedValue( willUseValueInCalculations, false );
		}

		internal object GetResolvedValue( bool willUseValueInCalculations, bool raiseExceptionOnError )
		{
			return this.GetResolvedValue( this, willUseValueInCalculations, raiseExceptionOnError );
		}
       
		private object GetResolvedValue( CalculationValue originalValue, bool willUseValueInCalculations, bool raiseExceptionOnError )       
		{
			CalculationErrorValue errorValue;

			// References are followed recursively until a non-reference value is reached;
			// originalValue and both flags pass along the chain unchanged.
			if ( this.value is ICalculationReference )
			{
				ICalculationReference	reference	= this.ToReference( willUseValueInCalculations, out errorValue );

				if ( null == reference )
					return errorValue;

				CalculationValue		cv			= reference.Value;
				// A reference with no value resolves to null, which counts as empty.
				return null != cv ? cv.GetResolvedValue( originalValue, willUseValueInCalculations, raiseExceptionOnError ) : null;
			}
						
			object return_value = this.value;
	
			// Raising happens only at the end of the chain, on the final non-reference value.
			if ( raiseExceptionOnError )
			{
				CalculationErrorValue errorVal = return_value as CalculationErrorValue;
				if ( null != errorVal )
					errorVal.RaiseException( );
			}

			return return_value;
		}

	    internal CultureInfo Culture
	    {
	        // Always invariant, so the parameterless conversions parse and format the same way on
	        // every machine.
	        get { return CultureInfo.InvariantCulture; }
	    }

    }
}
