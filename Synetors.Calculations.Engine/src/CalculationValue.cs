using System;
using System.Globalization;
using System.Text;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;


namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// An object that can represent any type of value that can be represented in a
	/// spreadsheet, including a <see cref="ICalculationReference">reference</see>.
	/// </summary>
	public class CalculationValue : IComparable, IConvertible
	{
		/// <summary>
		/// These are the bounds of the OLE Automation date range. ExcelDateToDateTime returns null
		/// for serials at or beyond either one before it calls FromOADate.
		/// </summary>
		private const double OffsetFor1904DateSystem = 1462;
		private const double MinOaDate = -657435;
		private const double MaxOaDate = 2958466;

		private object value;

		/// <summary>
		/// A shared instance holding null, so IsNull is true for it and numeric conversions give 0.
		/// </summary>
		internal static readonly CalculationValue Empty				= new CalculationValue();

		// Flags to turn compatibility with Excel on and off.
		//
		internal const bool UseExcelValueCompatibility		= false;
		internal const bool UseExcelFunctionCompatibility	= true;

		#region ToReference Methods

		/// <summary>
		/// errorValue is always null here. An error value instead surfaces as a CalcErrorException
		/// thrown from ToReferenceHelper, and any non-reference comes back as a new reference
		/// error.
		/// </summary>
		private ICalculationReference ToReference(bool willUseValueInCalculations, out CalculationErrorValue errorValue)
		{
			errorValue = null;
			return this.ToReferenceHelper();
		}

		#endregion //ToReference Methods

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="CalculationValue"/> class
		/// </summary>
		/// <param name="value">Value from which to initialize the newly constructed value</param>
		public CalculationValue( object value )
		{
			this.Initialize( value );
		}

		/// <summary>
		/// An Exception is never stored as is. ExceptionHandler turns it into a
		/// CalculationErrorValue, so the stored value is a plain value, a reference or an error
		/// value.
		/// </summary>
		internal void Initialize( object value )
		{
			if ( value is Exception )
				this.ExceptionHandler( (Exception)value );
			else
				this.value = value;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CalculationValue"/> class with a null value
		/// </summary>
		public CalculationValue( )
			: this( null )
		{ }

		#endregion //Constructor

		#region ToInt

		/// <summary>
		/// Converts the value to a <see cref="int">32-bit integer</see>,
		/// using the number format of the current culture.
		/// </summary>
		/// <returns>A 32-bit integer</returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a 32-bit integer</exception>
		public int ToInt( )
		{
			return this.ToInt( this.Culture );
		}

		/// <summary>
		/// Converts the value to a <see cref="int">32-bit integer</see>, using the
		/// specified <see cref="IFormatProvider"/> object for number format information.
		/// </summary>
		/// <param name="provider">Object that provides number-formatting information</param>
		/// <returns>A <see cref="int">32-bit integer</see></returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a 32-bit integer</exception>
		public int ToInt( IFormatProvider provider )
		{
			// Goes through decimal, so the fraction is truncated toward zero (2.7 gives 2, -2.7
			// gives -2). A value outside the int range throws OverflowException instead of
			// wrapping.
			return (int)this.ToDecimal( provider );
		}

		#endregion //ToInt

		#region ExceptionHandler

		/// <summary>
		/// Takes care of catching exceptions caught in engine. Resets the value to first exception error.
		/// </summary>
		/// <param name="e"></param>
		private void ExceptionHandler( Exception e )
		{
			// Order matters here. DivideByZeroException derives from ArithmeticException, so it
			// must be tested first to give Div rather than Num. A CalcErrorException keeps the
			// error value it carries. Any exception not matched below ends as Value, and the
			// original exception is kept as the error's data.
			if ( e is CalcErrorException )
			{
				value = ( (CalcErrorException)e ).Value;
				return;
			}
				
			if ( e is DivideByZeroException )
			{
				value = new CalculationErrorValue( CalculationErrorCode.Div, 
					e.Message, e );
				return;
			}

			if ( e is ArithmeticException )
			{
				value = new CalculationErrorValue( CalculationErrorCode.Num,
					e.Message, e );
				return;
			}

			if ( e is InvalidCastException )
			{
				value = new CalculationErrorValue( CalculationErrorCode.Value,
					e.Message, e );
				return;
			}

			if ( e is FormatException )
			{
				value = new CalculationErrorValue( CalculationErrorCode.Value,
					e.Message, e );
				return;
			}

			if ( e is CalculationValueException )
			{
				value = new CalculationErrorValue( CalculationErrorCode.Value,
					e.Message, e );
				return;
			}

			if ( e is CalcNumberException )
			{
				value = new CalculationErrorValue( CalculationErrorCode.Num,
					e.Message, e );
				return;
			}

			value = new CalculationErrorValue( CalculationErrorCode.Value,
					e.Message, e );
		}

		#endregion //ExceptionHandler

		#region ToReference

		/// <summary>
		/// Converts the value to a <see cref="ICalculationReference">reference</see>.
		/// </summary>
		/// <returns>The value, as a reference</returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		public ICalculationReference ToReference( )
		{
			// An error value throws CalcErrorException here. A non-reference value yields a
			// reference error rather than null.
			CalculationErrorValue errorValue;
			ICalculationReference value = this.ToReference( true, out errorValue );

			if ( value != null )
				return value;

			return CreateReferenceError( );
		}

		internal ICalculationReference ToReference( bool willUseValueInCalculations )
		{
			CalculationErrorValue errorValue;
			return this.ToReference( willUseValueInCalculations, out errorValue );
		}

		/// <summary>
		/// Checks run in this order. A stored error value throws. Anything else, including null,
		/// numbers and text, yields a new reference error.
		/// </summary>
		private ICalculationReference ToReferenceHelper( )
		{
			if ( value is UCReference )
				return ( (UCReference)( value ) ).Reference;
			else if ( value is ICalculationReference )
				return (ICalculationReference)value;
			else if ( value is CalculationErrorValue )
				( (CalculationErrorValue)value ).RaiseException( );

			return CreateReferenceError( );
		}

		/// <summary>
		/// Builds a fresh instance on every call.
		/// </summary>
		private static ICalculationReference CreateReferenceError( )
		{
			return new CalculationReferenceError( global::SR.GetString( "Value_UCErrorCode_Reference" ),
				global::SR.GetString( "Error_InvalidReference" ) );
		}

		#endregion //ToReference

		#region ToErrorValue

		/// <summary>
		/// Converts to <see cref="CalculationErrorValue"/>
		/// </summary>
		/// <returns>The value as an error value, if it is, or <see langword="null"/> if the value is not an error value</returns>
		public CalculationErrorValue ToErrorValue( )
		{
			// Follows references without raising, so an error held at the end of a reference chain
			// is returned. Any other value gives null.
			return this.GetResolvedValue( ) as CalculationErrorValue;
		}

		#endregion //ToErrorValue
		
		#region ToString

		/// <summary>
		/// Converts the value to a <see cref="String"/></summary>
		/// <returns>The value converted to a string, using the number format of the current culture</returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		public override string ToString( )
		{
			return this.ToString( this.Culture );
		}

		#endregion //ToString

		#region IsReference

		/// <summary>
		/// Determines whether the value is a <see cref="ICalculationReference">reference</see>.
		/// </summary>
		public bool IsReference
		{
			get
			{
				// Tests the stored value, not the resolved one. So a reference whose target holds
				// a number still counts, while a stored number never does.
				if ( value is ICalculationReference )
				{
					CalculationErrorValue errorValue;
					return null != ToReference( false, out errorValue );
				}
				else
					return false;
			}
		}

		#endregion //IsReference

		#region IsError

		/// <summary>
		/// Determines whether the value is an <see cref="CalculationErrorValue">error value</see>.
		/// </summary>
		public bool IsError
		{
			get
			{
				// This method does not use the value in calculations.
				//
				return IsErrorHelper( this.GetResolvedValue( false ) );
			}
		}

		internal static bool IsErrorHelper( object resolvedValue )
		{
			return resolvedValue is CalculationErrorValue;
		}

		#endregion //IsError

		#region IsNull

		/// <summary>
		/// Determines whether the value is a null value.
		/// </summary>
		public bool IsNull
		{
			get
			{
				// This method does not use the value in calculations.
				//
				return IsNullHelper( this.GetResolvedValue( false ) );
			}
		}

		/// <summary>
		/// Null, DBNull.Value and the empty string count as null; a string of spaces does not.
		/// </summary>
		internal static bool IsNullHelper( object resolvedValue )
		{
			if ( Utilities.IsNullResolved( resolvedValue ) )
				return true;

			// An empty string is considered empty since it is effectively
			// the same as an empty cell.
			//
				string strVal = resolvedValue as string;
				// Use Length rather than a string comparison
				if ( strVal != null && strVal.Length == 0 )
					return true;

			return false;
		}

		#endregion //IsNull

		#region IsDBNull

		/// <summary>
		/// Determines whether the value represents DBNull.
		/// </summary>
		public bool IsDBNull
		{
			get
			{
				object resolvedValue = this.GetResolvedValue( false );
				return resolvedValue == DBNull.Value;
			}
		}

		#endregion //IsDBNull

		#region IsString

		/// <summary>
		/// Determines whether the value represents a string value.
		/// </summary>
		public bool IsString
		{
			get
			{
				// This method does not use the value in calculations.
				//
				return IsStringHelper( this.GetResolvedValue( false ) );
			}
		}

		internal static bool IsStringHelper( object resolvedValue )
		{
			// Early out.
			if ( resolvedValue is string )
				return true;

			// Any IConvertible reporting TypeCode.String also counts. That includes a nested
			// CalculationValue whose own resolved value is a string.
			return resolvedValue is IConvertible && TypeCode.String == ( (IConvertible)resolvedValue ).GetTypeCode( );
		}

		#endregion //IsString

		#region IsBoolean

		/// <summary>
		/// Determines whether the value represents a boolean.
		/// </summary>
		public bool IsBoolean
		{
			get
			{
				// This method does not use the value in calculations.
				//
				return IsBooleanHelper( this.GetResolvedValue( false ) );
			}
		}

		internal static bool IsBooleanHelper( object resolvedValue )
		{
			// As with strings, a nested CalculationValue that resolves to a bool also counts.
			return resolvedValue is IConvertible &&
				TypeCode.Boolean == ( (IConvertible)resolvedValue ).GetTypeCode( );
		}

		#endregion //IsBoolean

		#region IsDateTime

		/// <summary>
		/// Determines whether the value represents a date/time value.
		/// </summary>
		public bool IsDateTime
		{
			get
			{
				// This method does not use the value in calculations.
				//
				object resolvedValue = this.GetResolvedValue( false );

				return resolvedValue is IConvertible && TypeCode.DateTime == ( (IConvertible)resolvedValue ).GetTypeCode( );
			}
		}

		#endregion //IsDateTime

		#region Value

		/// <summary>
		/// Gets the unconverted value. May be a <see cref="ICalculationReference">reference</see>
		/// or a type that is <see cref="IConvertible">convertible</see> to a supported type.
		/// </summary>
		public object Value
		{
			get
			{
				return this.value;
			}
		}

		#endregion //Value

		#region AreValuesEqual

		/// <summary>
		/// Determines whether two values are equal.
		/// </summary>
		/// <param name="x">First value</param>
		/// <param name="y">Second value</param>
		/// <returns>
		/// True if the values are equal.
		/// </returns>
		public static bool AreValuesEqual( CalculationValue x, CalculationValue y )
		{			
			// Two null arguments are equal. A null argument differs from any CalculationValue,
			// even one holding null.
			if ( x == null )
				return ( y == null );
			else if ( null == y )
				return false; // If only one is null, return false

			// Resolution here does not raise, so error values reach the comparisons below as
			// CalculationErrorValue objects.
			object resolvedVx = x.GetResolvedValue( );
			object resolvedVy = y.GetResolvedValue( );
			// if both values can be resolved to IComparable, use the IComparable.CompareTo comparison function
			if ( resolvedVx is IComparable && resolvedVy is IComparable && resolvedVx.GetType( ) == resolvedVy.GetType( ))
			{
				// For things like strings and everything let the respective IComparable.CompareTo
				// decide whether they are equal
				return ((IComparable)resolvedVx).CompareTo( resolvedVy ) == 0;
			}

			// Otherwise if both values can be converted to a double then compare the doubles.
			double valueX, valueY;
			// Null and the empty string convert to 0 here, so an empty cell equals 0 and so does
			// "". Unlike CompareToHelper, this compares raw doubles without display rounding, so
			// the two can disagree on near-equal values. Error values are not convertible and fall
			// to the string comparison, where two errors with the same code match.
			if ( x.ToDouble( out valueX ) && y.ToDouble( out valueY ) )
				return valueX == valueY;
			
			// Otherwise just compare the values as strings.
			return String.Equals( x.ToString( ), y.ToString( ) );
		}

		#endregion //AreValuesEqual

		#region IComparable Members

		/// <summary>
		/// Throws InvalidCastException when the argument is not a CalculationValue. A null argument
		/// sorts this value after it.
		/// </summary>
		int IComparable.CompareTo( object value )
		{
			return this.CompareTo( (CalculationValue)value );
		}

		/// <summary>
		/// Compares this value with another.
		/// </summary>
		/// <param name="value">Value to compare to</param>
		/// <returns>
		/// A negative integer, 0, or a positive integer if this value is less than, 
		/// equal to, or greater than <param name="value" />, respectively.
		/// </returns>
		public int CompareTo( CalculationValue value )
		{
			return CalculationValue.CompareTo( this, value );
		}

		/// <summary>
		/// Compares two values.
		/// </summary>
		/// <param name="x">First value</param>
		/// <param name="y">Second value</param>
		/// <returns>
		/// A negative integer, 0, or a positive integer if <param name="x" /> is less 
		/// than, equal to, or greater than <param name="y" />, respectively
		/// </returns>
		public static int CompareTo( CalculationValue x, CalculationValue y )
		{
			// Reference equality: only the same instance, or two nulls, short-circuits to 0.
			if ( x == y )
				return 0;

			// Sort null values first.
			if ( x == null )
				return -1;
			else if ( y == null )
				return 1;
			else
			{
				object resolvedVx = x.GetResolvedValue();
				object resolvedVy = y.GetResolvedValue();

				return CalculationValue.CompareToHelper( x, resolvedVx, y, resolvedVy );
			}
		}

		// Helper that uses the previously resolved values for the comparison so that
		// GetResolvedValue() is not called again for each attempted conversion.
		internal static int CompareToHelper( CalculationValue x, object resolvedXValue, 
												CalculationValue y, object resolvedYValue )
		{
			// Always the invariant culture, taken from x, for parsing and formatting both
			// operands.
			CultureInfo cultureInfo = x.Culture;

			// Attempt the double comparison first.
			double xV, yV;
			Exception exception;
			if ( x.ToDoubleHelper( resolvedXValue, out xV, cultureInfo, out exception) 
				&& y.ToDoubleHelper( resolvedYValue, out yV, cultureInfo, out exception) )
			{
				// Use the Excel display value for the comparison, since that's how 
				// Excel treats the double comparison.
				xV = MathUtilities.RoundToExcelDisplayValue( xV );
				yV = MathUtilities.RoundToExcelDisplayValue( yV );

				return xV.CompareTo( yV );
			}

			// If both values can be resolved to IComparable and are the same type,
			// then we can just use the IComparable.CompareTo method.
			if ( resolvedXValue != null && resolvedYValue != null &&
				resolvedXValue.GetType( ) == resolvedYValue.GetType( ) )
			{
				// Same-type only. A string and a number that failed numeric conversion, or two
				// error values, go on to the text comparison.
				IComparable icomp = resolvedXValue as IComparable;
				if ( icomp != null )
					return icomp.CompareTo( resolvedYValue );
			}

			// Otherwise just compare the string representations of the values.
			//
			string sV	= x.ToStringHelper( resolvedXValue, cultureInfo );
			string sV2	= y.ToStringHelper( resolvedYValue, cultureInfo );
			// Formatting is invariant, but string.Compare(string, string) compares with the
			// current thread culture.
			return string.Compare( sV, sV2 );
		}

		#endregion

		#region IsSameValue

		/// <summary>
		/// Determines whether this value is the same value as another.
		/// </summary>
		/// <param name="value">Value to compare to this one</param>
		/// <returns>
		/// True if the values are the same
		/// </returns>
		/// <seealso cref="AreValuesEqual"/>
		public bool IsSameValue( CalculationValue value )
		{
			return AreValuesEqual( this, value );
		}

		#endregion //IsSameValue

		#region IsTrue

		/// <summary>
		/// Returns true if the value represent TRUE boolean value, 
		/// false otherwise. Implicit conversions are supported.
		/// </summary>
		/// <param name="provider">
		/// Format provider used for conversion if the value is not Boolean type.
		/// </param>
		/// <returns>True or false depending on the underlying value</returns>
		internal bool IsTrue( IFormatProvider provider )
		{
			// Resolves without raising, so an error value yields false rather than throwing.
			object resolvedValue = this.GetResolvedValue( true, false );
			double v;
			bool sWasTrue;
			Exception exception;

			// Order of tests: a bool is returned as is. An error, null or empty string is false.
			// Text is parsed by bool.TryParse without regard to case ("True", "FALSE"). Otherwise
			// non-zero numbers are true, so "1" and 2.5 are true, and unparsable text or a date is
			// false.
			if ( resolvedValue is bool )
				return (bool)resolvedValue;
			else if ( IsErrorHelper( resolvedValue ) || IsNullHelper( resolvedValue ) )
				return false;
			else if ( IsStringHelper( resolvedValue ) && bool.TryParse( ToStringHelper( resolvedValue, provider ), out sWasTrue ) )
				return sWasTrue;
			else if ( ToDoubleHelper( resolvedValue, out v, provider, out exception ) )
				return v != 0;
			else
				return false;
		}

		#endregion //IsTrue

		#region GetResolvedValue

		/// <summary>
		/// Returns the actual value of the object by resolving any <see cref="ICalculationReference">references</see>.
		/// </summary>
		/// <returns>
		/// The resolved value.
		/// </returns>
		/// <remarks>
		/// <p class="body">This method does not raise exceptions when the value is an error value;
		/// the <see cref="CalculationErrorValue"/> is returned instead.</p>
		/// </remarks>
		public object GetResolvedValue()
		{
			return GetResolvedValue( true, false );
		} 
		#endregion //GetResolvedValue

		#region ToDouble

		/// <summary>
		/// Converts the value to an <see cref="double">double value</see>,
		/// using the number format of the current culture.
		/// </summary>
		/// <returns>A 64-bit floating-point number</returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a double value</exception>
		public double ToDouble( )
		{
			return this.ToDouble( this.Culture );
		}

		/// <summary>
		/// Converts the value to an <see cref="double">double value</see>.
		/// </summary>
		/// <param name="provider">Object that provides number-formatting information</param>
		/// <returns>A 64-bit floating-point number</returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a double value</exception>
		public double ToDouble( IFormatProvider provider )
		{
			Exception exception;
			double v;
			if( this.ToDouble( out v, provider, out exception ) )
				return v;

			throw exception??new InvalidCastException();
		}

		/// <summary>
		/// Converts the value to a double.
		/// </summary>
		/// <param name="result">
		/// Value converted. If a conversion fails zero is returned.
		/// </param>
		/// <returns>
		/// A Boolean value indicating whether the conversion succeeded or failer.
		/// </returns>
		public bool ToDouble( out double result )
		{
			Exception exception;
			return this.ToDouble( out result, Culture, out exception );
		}

		/// <summary>
		/// Converts the value to a double.
		/// </summary>
		/// <param name="result">
		/// Value converted. If a conversion fails zero is returned.
		/// </param>
		/// <param name="provider">Format provider</param>
		/// <param name="exception">The exception raised by a failed conversion, if any</param>
		/// <returns>
		/// A Boolean value indicating whether the conversion succeeded or failer.
		/// </returns>
		private bool ToDouble( out double result, IFormatProvider provider, out Exception exception )
		{
			object resolvedValue = this.GetResolvedValue( );
			return this.ToDoubleHelper( resolvedValue, out result, provider, out exception );
		}

		// Helper that takes a previously resolved value to avoid additional 
		// GetResolvedValue() calls.
		internal bool ToDoubleHelper( object resolvedValue, out double result, 
												IFormatProvider provider, out Exception exception )
		{
			// Every failure returns false with result 0. exception is set only for unparsable text
			// or for an IConvertible conversion that throws. NaN and infinities pass through the
			// double early out unchanged.
			exception = null;

			// Early out if value is already a double.
			if ( resolvedValue is double )
			{ 
				result = (double)resolvedValue;
				return true;
			}
			else if ( IsNullHelper( resolvedValue ) )
			{
				result = 0;
				return true;
			}
			else if ( resolvedValue is string )
				if ( MathUtilities.DoubleTryParse( (string)resolvedValue, provider, out result ) )
					return true;
				else
				{
					exception = new FormatException( );
					return false;
				}
			else
			{
				try
				{
					// Dates are never read as numbers here; they fail with result 0 and no
					// exception.
					if ( resolvedValue is DateTime ) 
					{
						result = 0;
						return false;
					}

					if ( resolvedValue is IConvertible )
					{
						// Note: The following can throw an exception
						result = ( (IConvertible)resolvedValue ).ToDouble( provider );
						return true;
					}
					else
					{
						result = 0;
						return false;
					}
				}
				catch ( Exception e )
				{
					exception = e;

					result = 0;
					return false;
				}
			}
		}

		#endregion //ToDouble

		#region IConvertible Explicit Implementations

		#region ToDateTime

		/// <summary>
		/// Converts the value to a <see cref="DateTime"/> object, 
		/// using the number format of the current culture.
		/// </summary>
		/// <returns>The value converted to a <see cref="DateTime"/></returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a double value</exception>
		public DateTime ToDateTime( )
		{
			return this.ToDateTime( this.Culture );
		}

		/// <summary>
		/// Converts the value to a <see cref="DateTime"/> object, using the
		/// specified <see cref="IFormatProvider"/> object for date format information.
		/// </summary>
		/// <param name="provider">Object that provides date-formatting information</param>
		/// <returns>The value converted to a <see cref="DateTime"/></returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a double value</exception>
		public DateTime ToDateTime( IFormatProvider provider )
		{
			DateTime time;
			
			if ( !this.ToDateTimeHelper( provider, out time, false ) )
				throw new InvalidCastException();

			return time;
		}

		internal bool ToDateTimeHelper( IFormatProvider provider, out DateTime dateTime, 
												bool useTryParseForString = true,
												bool allowZero = false )
		{
			object resolvedValue = this.GetResolvedValue( true, true );

			// Early out if its already a datetime
			if ( resolvedValue is DateTime )
			{
				dateTime = (DateTime)resolvedValue;
				return true;
			}
			else if ( resolvedValue is Int64 )
			{
				try
				{
					// An Int64 is read as ticks, the same form ToInt64 returns for a date, so the
					// two round-trip. Ticks outside the DateTime range return false with MinValue.
					dateTime = new DateTime( (Int64)resolvedValue );
					return true;
				}
				catch ( ArgumentOutOfRangeException )
				{
					dateTime = DateTime.MinValue;
					return false;
				}
			}
			else 
			{
				// ToDateTime(provider) passes false. There a string is converted by
				// IConvertible.ToDateTime, and unparsable text throws FormatException instead of
				// returning false.
				if ( useTryParseForString && resolvedValue is string)
					return DateTime.TryParse( (string)resolvedValue, provider, DateTimeStyles.None, out dateTime );
				else if ( resolvedValue is IConvertible )
				{
					// A number is not read as a serial date here. IConvertible.ToDateTime on a
					// double throws InvalidCastException, which is not caught. ExcelDateToDateTime
					// is the conversion for serials.
					dateTime = ( (IConvertible)resolvedValue ).ToDateTime( provider );
					return true;
				}
				else
				{
					dateTime = DateTime.MinValue;
					return false;
				}
			}
		}

		#endregion //ToDateTime

		#region ToSingle

		/// <summary>
		/// Converts the value to a <see cref="float">single precision number</see>,
		/// using the number format of the current culture.
		/// </summary>
		/// <returns>A single precision number</returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a single value</exception>
		public float ToSingle( )
		{
			return this.ToSingle( this.Culture );
		}

		/// <summary>
		/// Converts the value to a <see cref="float">single precision number</see>, using the
		/// specified <see cref="IFormatProvider"/> object for number format information.
		/// </summary>
		/// <param name="provider">Object that provides number-formatting information</param>
		/// <returns>A single precision number</returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a single value</exception>
		public float ToSingle( IFormatProvider provider )
		{
			// A double beyond the float range becomes an infinity rather than throwing.
			return (float)this.ToDouble( provider );
		}

		#endregion //ToSingle

		#region ToBoolean

		/// <summary>
		/// Converts the value to a <see cref="bool">boolean value</see>,
		/// using the number format of the current culture.
		/// </summary>
		/// <returns>A boolean value</returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a boolean value</exception>
		public bool ToBoolean( )
		{
			return this.ToBoolean( this.Culture );
		}

		/// <summary>
		/// Converts the value to a <see cref="bool">boolean value</see>, using the
		/// specified <see cref="IFormatProvider"/> object for number format information.
		/// </summary>
		/// <param name="provider">Object that provides number-formatting information</param>
		/// <returns>A boolean value</returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a boolean value</exception>
		public bool ToBoolean( IFormatProvider provider )
		{
			// We need to resolve any references even if not used in calculations.
			object resolvedValue = this.GetResolvedValue( true, true );

			if ( resolvedValue is Boolean )
				return (Boolean)resolvedValue;
			else if ( IsNullHelper( resolvedValue ) )
				return false;

			string stringValue = resolvedValue as string;
			bool parsedValue;
			if ( stringValue != null && bool.TryParse( stringValue, out parsedValue ) )
				return parsedValue;

			return 0 != this.ToDouble( provider );
		}
		#endregion //ToBoolean

		#region ToInt32

		/// <summary>
		/// Converts the value to a <see cref="int">32-bit integer</see>,
		/// using the number format of the current culture.
		/// </summary>
		/// <returns>A 32-bit integer</returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a 32-bit integer</exception>
		public int ToInt32( )
		{
			return this.ToInt32( this.Culture );
		}

		/// <summary>
		/// Converts the value to a <see cref="int">32-bit integer</see>, using the
		/// specified <see cref="IFormatProvider"/> object for number format information.
		/// </summary>
		/// <param name="provider">Object that provides number-formatting information</param>
		/// <returns>A <see cref="int">32-bit integer</see></returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a 32-bit integer</exception>
		public int ToInt32( IFormatProvider provider )
		{
			// Like ToInt, this truncates toward zero through decimal and throws OverflowException
			// outside the int range.
			return (int)this.ToDecimal( provider );
		}	
#endregion //ToInt32

		#region ToInt16

		/// <summary>
		/// Converts the value to a <see cref="short">16-bit integer</see>,
		/// using the number format of the current culture.
		/// </summary>
		/// <returns>A 16-bit integer</returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a 16-bit integer</exception>
		public short ToInt16( )
		{
			return this.ToInt16( this.Culture );
		}

		/// <summary>
		/// Converts the value to a <see cref="short">16-bit integer</see>, using the
		/// specified <see cref="IFormatProvider"/> object for number format information.
		/// </summary>
		/// <param name="provider">Object that provides number-formatting information</param>
		/// <returns>A <see cref="short">16-bit integer</see></returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a 16-bit integer</exception>
		public short ToInt16( IFormatProvider provider )
		{
			// Truncates through decimal. 40000 is outside the short range and throws
			// OverflowException.
			return (short)this.ToDecimal( provider );
		} 
		#endregion //ToInt16

		#region ToString

		/// <summary>
		/// Converts the value to a <see cref="String"/>
		/// using the specified <see cref="IFormatProvider"/> object for number format information.
		/// </summary>
		/// <param name="provider">Object that provides number-formatting information</param>
		/// <returns>The value converted to a string</returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		public string ToString( IFormatProvider provider )
		{
			object resolvedValue = this.GetResolvedValue( );

			return this.ToStringHelper( resolvedValue, provider );
		}

		internal string ToStringHelper( object resolvedValue, IFormatProvider provider )
		{
			// IConvertible is tested first, so numbers and dates format with the provider and
			// DBNull gives an empty string. Null also gives an empty string.
			if ( resolvedValue is IConvertible )
				return ( (IConvertible)resolvedValue ).ToString( provider );
			else if ( resolvedValue is CalculationErrorValue )
				return ( (CalculationErrorValue)resolvedValue ).ToString( );
			else if ( resolvedValue is CalcErrorException )
				return ( (CalcErrorException)resolvedValue ).ToString( );
			else if( resolvedValue == null ) 
				return ""; // The result is NULL, but it's valid in some cases.

			// Need to convert unknown types to a string representation
			return resolvedValue.ToString();
		} 
		#endregion //ToString

		#region ToByte

		/// <summary>
		/// Converts the value to an <see cref="byte">8-bit unsigned integer</see>,
		/// using the number format of the current culture.
		/// </summary>
		/// <returns>An 8-bit unsigned integer</returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a 8-bit unsigned integer</exception>
		public byte ToByte( )
		{
			return this.ToByte( this.Culture );
		}

		/// <summary>
		/// Converts the value to an <see cref="byte">8-bit unsigned integer</see>,
		/// using the specified <see cref="IFormatProvider"/> object for number format information.
		/// </summary>
		/// <param name="provider">Object that provides number-formatting information</param>
		/// <returns>An 8-bit unsigned integer</returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a 8-bit unsigned integer</exception>
		public byte ToByte( IFormatProvider provider )
		{
			// Truncates through decimal. 300 or -1 throws OverflowException, while 255.9 gives
			// 255.
			return (byte)this.ToDecimal( provider );
		} 
		#endregion //ToByte

		#region ToChar

		/// <summary>
		/// Converts the value to an <see cref="Char">unicode character</see>,
		/// using the number format of the current culture.
		/// </summary>
		/// <returns>An unicode character</returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a unicode character</exception>
		public char ToChar( )
		{
			return this.ToChar( this.Culture );
		}

		/// <summary>
		/// Converts the value to an <see cref="Char">unicode character</see>,
		/// using the specified <see cref="IFormatProvider"/> object for number format information.
		/// </summary>
		/// <param name="provider">Object that provides number-formatting information</param>
		/// <returns>An unicode character</returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a unicode character</exception>
		public char ToChar( IFormatProvider provider )
		{
			// Raises on an error value. Text of exactly one character converts; longer text throws
			// FormatException, and a number throws InvalidCastException.
			IConvertible convertible = this.GetResolvedValue( true, true ) as IConvertible;
			if ( convertible != null )
				return convertible.ToChar( provider );

			throw new InvalidCastException();
		} 
		#endregion //ToChar

		#region ToInt64/Ticks

		/// <summary>
		/// Converts the value to an <see cref="Int64">64-bit integer</see>,
		/// using the number format of the current culture.
		/// </summary>
		/// <returns>A 64-bit integer</returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a 64-bit integer</exception>
		public Int64 ToInt64( )
		{
			return this.ToInt64( this.Culture );
		}

		/// <summary>
		/// Converts the value to an <see cref="Int64">64-bit integer</see>,
		/// using the specified <see cref="IFormatProvider"/> object for number format information.
		/// </summary>
		/// <param name="provider">Object that provides number-formatting information</param>
		/// <returns>A 64-bit integer; the ticks if the value is a date</returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a 64-bit integer</exception>
		public Int64 ToInt64( IFormatProvider provider )
		{
			object resolvedValue = this.GetResolvedValue( true, true );

			// Dates give their ticks, which ToDateTimeHelper reads back as a date. Other values
			// truncate through decimal.
			if ( resolvedValue is DateTime )
				return ((DateTime)resolvedValue).Ticks;

			return (long)this.ToDecimal( provider );
		} 
		#endregion //ToInt64/Ticks

		#region ToDecimal

		/// <summary>
		/// Converts the value to an <see cref="decimal">128 bit number</see>,
		/// using the number format of the current culture.
		/// </summary>
		/// <returns>A 128 bit number</returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a 128 bit number.</exception>
		public decimal ToDecimal( )
		{
			return this.ToDecimal( this.Culture );
		}

		/// <summary>
		/// Converts the value to an <see cref="decimal" />, 
		/// using the number format of the current culture.
		/// </summary>
		/// <param name="result">
		/// Value converted to a decimal. If conversion failes zero is returned.
		/// </param>
		/// <returns>
		/// A Boolean value indicating whether the conversion erther succeeded or failed.
		/// </returns>
		public bool ToDecimal( out decimal result )
		{
			Exception exception;
			// Only a FormatException becomes a false result. An error value, a date
			// (InvalidCastException) or a value beyond the decimal range such as 1e30
			// (OverflowException) still throw.
			return ToDecimalHelper( out result, Culture, out exception );
		}

		/// <summary>
		/// Converts the value to an <see cref="decimal">128 bit number</see>, using the
		/// specified <see cref="IFormatProvider"/> object for number format information.
		/// </summary>
		/// <param name="provider">Object that provides number-formatting information</param>
		/// <returns>A 128 bit number</returns>
		/// <exception cref="CalcErrorException">The value is an error value</exception>
		/// <exception cref="InvalidCastException">The value cannot be converted to a 128 bit number.</exception>
		public decimal ToDecimal( IFormatProvider provider )
		{
			decimal result;
			Exception exception;
			if ( ToDecimalHelper( out result, provider, out exception ) )
				return result;
			else if ( exception == null )
				throw new InvalidCastException( );
			else
				throw exception;
		}

		private bool ToDecimalHelper( out decimal result, IFormatProvider provider, out Exception exception )
		{
			exception = null;
			// Raises on an error value, so every integer conversion built on this throws
			// CalcErrorException for errors.
			object resolvedValue = this.GetResolvedValue( true, true );

			if ( IsNullHelper( resolvedValue ) )
			{
				result = 0;
				return true;
			}
			else if( resolvedValue is IConvertible )
			{
				try
				{
					// Only FormatException is caught, so unparsable text returns false.
					// InvalidCastException and OverflowException propagate.
					result = ( (IConvertible)resolvedValue ).ToDecimal( provider );
					return true;
				}
				catch ( FormatException fe )
				{
					exception = fe;
					result = 0;
					return false;
				}
			}
			
			result = 0;
			return false;
		}
		#endregion //ToDecimal
		#endregion // IConvertible Explicit Implementations

		#region DateTimeToExcelDate

		/// <summary>
		/// Converts a <see cref="DateTime"/> object to Excel SerialNumber representation for a date.
		/// </summary>
		/// <param name="dateValue">The value to convert.</param>
		/// <returns>Excel SerialNumber representation of the date, or null if it cannot be represented</returns>
		/// <seealso cref="ExcelDateToDateTime(double)"/>
		public static Nullable<double> DateTimeToExcelDate( DateTime dateValue )
		{
			return DateTimeToExcelDate( dateValue, true );
			
		}

		/// <summary>
		/// Converts a <see cref="DateTime"/> object to Excel SerialNumber representation for a date.
		/// </summary>
		/// <param name="dateValue">The value to convert.</param>
		/// <param name="shouldCorrect1900Dates">Flag indicating whether the 1900 date bug can be corrected.</param>
		/// <returns>Excel SerialNumber representation of the date, or null if it cannot be represented</returns>
		public static Nullable<double> DateTimeToExcelDate( DateTime dateValue, bool shouldCorrect1900Dates )
		{
			return DateTimeToExcelDate( dateValue, shouldCorrect1900Dates, false );
		}

		internal static Nullable<double> DateTimeToExcelDate( DateTime dateValue, bool shouldCorrect1900Dates, bool adjustFor1904System )
		{
			double referenceNumber;
			bool isAdjustedFor1904;

			// a date without ticks carries no date information
			if ( dateValue.Ticks == 0 )
				return null;

			try
			{
				// ToOADate counts days from 1899-12-30 and keeps the time as the fraction, so
				// 1900-01-01 12:00 gives 2.5. Dates it cannot represent throw and map to null.
				referenceNumber = dateValue.ToOADate( );
			}
			catch
			{ 
				return null;
			}

			isAdjustedFor1904 = false;

			// correct the 1900 date bug
			if ( shouldCorrect1900Dates && dateValue < new DateTime( 1900, 3, 1 ) )
			{
				// Excel counts a nonexistent 1900-02-29 as serial 60, so its serials before
				// 1900-03-01 run one below OA dates. For example, 1900-01-01 is OA 2 and serial 1,
				// while 1900-03-01 is 61 in both. With correction on, no result falls in the range
				// 60 to 61.
				referenceNumber--;
			}

			// Exactly 0 is rejected along with negatives. With correction, 1899-12-31 00:00
			// becomes 0 and 1899-12-30 becomes -1, and both give null, while 1900-01-01 becomes 1.
			if ( !isAdjustedFor1904 && referenceNumber == 0 )
				return null;

			// reject dates before Jan 1 of 1900
			if ( referenceNumber < 0 )
				return null;

			return referenceNumber;
		}

		#endregion //DateTimeToExcelDate

		#region ExcelDateToDateTime

		/// <summary>
		/// Converts an excel serial number representation of a date to a .NET datetime.
		/// </summary>
		/// <param name="excelDate">Excel serial number representation of a date</param>
		/// <returns>Value converted to a DateTime object, or null if it cannot be converted.</returns>
		/// <seealso cref="DateTimeToExcelDate(System.DateTime)"/>
		public static Nullable<DateTime> ExcelDateToDateTime( double excelDate )
		{
			return ExcelDateToDateTime( excelDate, true );
		}

		/// <summary>
		/// Converts an excel serial number representation of a date to a .NET datetime.
		/// </summary>
		/// <param name="excelDate">Excel serial number representation of a date</param>
		/// <param name="shouldCorrect1900Dates">Flag indicating whether the 1900 date bug can be corrected.</param>
		/// <returns>Value converted to a DateTime object, or null if it cannot be converted.</returns>
		public static Nullable<DateTime> ExcelDateToDateTime( double excelDate, bool shouldCorrect1900Dates )
		{
			return ExcelDateToDateTime( excelDate, shouldCorrect1900Dates, false );
		}

		internal static Nullable<DateTime> ExcelDateToDateTime( double excelDate, bool shouldCorrect1900Dates, bool allowDateBeforeMinimum )
		{
			bool shouldCorrect1900Date = shouldCorrect1900Dates;

			// The bounds are exclusive, so a serial equal to either limit is rejected here. A
			// FromOADate failure below also gives null.
			if ( excelDate >= MaxOaDate ||
				excelDate <= MinOaDate )
				return null;

			DateTime date;
			try
			{
				// FromOADate counts from 1899-12-30, so serial 1 gives 1899-12-31. The correction
				// below adds a day to non-negative serials that land before 1900-03-01. So 1
				// becomes 1900-01-01, and 60 (1900-02-28) becomes 1900-03-01, the same date as 61.
				// Negative serials are never corrected. Like serial 0, they end before 1900-01-01
				// and give null unless allowDateBeforeMinimum is set.
				date = Utilities.DateTimeFromOADate(excelDate);
			}
			catch
			{ 
				// reject dates where the ole automation date is out of range
				return null;
			}


			// Remove the 1900 "bug"
			if ( shouldCorrect1900Date &&
				date < new DateTime( 1900, 3, 1 ) &&
				excelDate >= 0 )
				date = date.AddDays( 1 );

			// Excel does not support dates before 1/1/1900, so if any, set it to null.
			if ( !allowDateBeforeMinimum && date < new DateTime( 1900, 1, 1 ) )
				return null;

			return date;
		}


		#endregion //ExcelDateToDateTime

		#region ExcelDateToTimeOfDay

		/// <summary>
		/// Returns <see cref="TimeSpan"/> object representing the time from an Excel serial number representation
		/// of a date and time.
		/// </summary>
		/// <param name="excelDate">Excel serial number representation of a date</param>
		/// <param name="useDayInfo">Flag whether to us the number of days in the timespan</param>
		/// <returns>The TimeSpan representing the time from the date.</returns>
		public static TimeSpan ExcelDateToTimeOfDay( double excelDate, bool useDayInfo = false )
		{
			// Only non-negative serials are reduced to their fraction, so 45000.75 gives 18:00
			// while -0.25 stays a negative 6 hours. With useDayInfo, 1.5 gives one day and 12
			// hours.
			if ( excelDate >= 0 && useDayInfo == false )
				excelDate = excelDate % 1;

			try
			{
				// FromDays throws for NaN and out-of-range values, and those give TimeSpan.Zero.
				return TimeSpan.FromDays( excelDate );
			}
			catch
			{
				return TimeSpan.Zero;
			}
		} 
		#endregion //ExcelDateToTimeOfDay

		#region TimeOfDayToExcelDate

		/// <summary>
		/// Returns a double representation of a serial number as Excel does
		/// from a TimeSpan object.
		/// </summary>
		/// <param name="timeValue">TimeSpan object to get the double for.</param>
		/// <param name="useDayInfo">Flag whether to us the number of days in the timespan</param>
		/// <returns>The serial number.</returns>
		public static double TimeOfDayToExcelDate( TimeSpan timeValue, bool useDayInfo = false )
		{
			// convert the time to a number of days
			double totalDays = timeValue.TotalDays;

			// after we have the total days - strip down to days after a midnight
			if ( useDayInfo == false &&
				totalDays >= 1 )
				totalDays = totalDays % 1;

			// Only spans of a day or more are reduced. 30 hours gives 0.25, exactly 24 hours gives
			// 0, and a negative span stays negative.
			return totalDays;
		} 

		#endregion //TimeOfDayToExcelDate

		#region GetResolvedValue

		internal object GetResolvedValue( bool willUseValueInCalculations )
		{
			return this.GetResolvedValue( willUseValueInCalculations, false );
		} 

		internal object GetResolvedValue( bool willUseValueInCalculations, bool raiseExceptionOnError )
		{
			return this.GetResolvedValue( this, willUseValueInCalculations, raiseExceptionOnError );
		}
		#endregion //GetResolvedValue

		#region GetResolvedValue(CalculationValue, bool)

		/// <summary>
		/// Follows reference chains recursively until it reaches a non-reference value. A reference
		/// whose Value is null resolves to null. raiseExceptionOnError is checked only on that
		/// final value.
		/// </summary>
		private object GetResolvedValue( CalculationValue originalValue, bool willUseValueInCalculations, bool raiseExceptionOnError )
		{
			#region Reference Value
			if ( this.value is ICalculationReference )
			{
				// Call the version of ToReference that returns an error if present.
				CalculationErrorValue errorValue;
				ICalculationReference reference = this.ToReference( willUseValueInCalculations, out errorValue );

				if ( null == reference )
				{
					// Error was returned by ToReference
					return errorValue;
				}

				CalculationValue referenceValue = reference.Value;
				if ( referenceValue == null )
					return null;

				return referenceValue.GetResolvedValue( originalValue, willUseValueInCalculations, raiseExceptionOnError );
			}
			#endregion //Reference Value

			object resolvedValue = this.value;

			if ( raiseExceptionOnError )
			{
				CalculationErrorValue errorValue = resolvedValue as CalculationErrorValue;

				if ( errorValue != null )
					errorValue.RaiseException( );
			}

			return resolvedValue;
		}
		#endregion //GetResolvedValue(bool)

		#region Culture
		/// <summary>
		/// Gets the culture information for the invariant culture.  This is used throughout the 
		/// library in order to provide a stable conversion for data.  The user is still free to use the
		/// <see cref="ToString(System.IFormatProvider)"/> with a <see cref="CultureInfo"/> object compatible with <see cref="IFormatProvider"/>
		/// to override the localization information.
		/// </summary>
		internal CultureInfo Culture
		{
			get
			{
				// Always invariant, whatever the thread culture, so every parameterless conversion
				// parses and formats with the invariant culture.
				return CultureInfo.InvariantCulture;
			}
		}
		#endregion Culture

		#region IConvertible Members

		ulong IConvertible.ToUInt64( IFormatProvider provider )
		{
			// These also truncate through decimal, and a negative value such as -1 throws
			// OverflowException.
			return (ulong)ToDecimal( provider );
		}

		sbyte IConvertible.ToSByte( IFormatProvider provider )
		{
			return (sbyte)ToDecimal( provider );
		}

		ushort IConvertible.ToUInt16( IFormatProvider provider )
		{
			return (ushort)ToDecimal( provider );
		}

		uint IConvertible.ToUInt32( IFormatProvider provider )
		{
			return (uint)ToDecimal( provider );
		}

		#region GetTypeCode and ToType

		/// <summary>
		/// Returns the <see cref="TypeCode"/> for the value that this object represents.
		/// </summary>
		/// <returns>The type code</returns>
		public TypeCode GetTypeCode( )
		{
			// Resolves references, but no need to raise exceptions.
			object resolvedValue = this.GetResolvedValue( false );

			// Does not raise. An error value, null or any non-IConvertible value reports
			// TypeCode.Empty, while DBNull reports TypeCode.DBNull.
			return null != resolvedValue && ( resolvedValue is IConvertible ) ? ( (IConvertible)resolvedValue ).GetTypeCode( ) : TypeCode.Empty;
		}

		/// <summary>
		/// Converts to another type.
		/// </summary>
		/// <param name="conversionType">Type into which to convert this value</param>
		/// <param name="provider">Format provider to use in the conversion</param>
		/// <returns>This value, converted into another type</returns>
		public object ToType( Type conversionType, IFormatProvider provider )
		{
			// Raises on an error value. Null and non-IConvertible values throw
			// InvalidCastException.
			object resolvedValue = this.GetResolvedValue( true, true );
			IConvertible convertible = resolvedValue as IConvertible;
			if ( convertible != null )
				return convertible.ToType( conversionType, provider );

			throw new InvalidCastException( );
		} 
		#endregion //GetTypeCode and ToType

		#endregion
	}
}
