/*
 * Shared support code for the calculation engine. Two fixed-capacity object pools recycle
 * instances through a stack held in an array. A helper renders unsigned integers as native numeral
 * strings by combining per-locale digit tables with positional factor characters. Small locale
 * helpers, a bit-flag struct and a family of exception types round it out, along with a reference
 * object that stands in for a broken reference and reports a Reference error value.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using Synetors.Calculations.Engine;
using Synetors.Calculations;

using System.Security.Cryptography;
using System.Windows.Threading;
using Stream = System.IO.Stream;

namespace Synetors.Calculations.Engine
{
	#region ObjectPool<T> class

	/// <summary>
	/// Keeps released instances in a last-in, first-out stack so GetItem hands back the most
	/// recently released one, falling back to the factory when the stack is empty.
	/// </summary>
	internal class ObjectPool<T> where T : class
	{
		#region Constructor
		public ObjectPool( Func<T> factoryMethod )
		{
			this._factoryMethod = factoryMethod;
		}
		#endregion //Constructor

		#region Constants

		/// <summary>
		/// Caps how many released items are kept; anything released beyond this is left for the
		/// garbage collector.
		/// </summary>
		private const Int32 MaxSize = 1024;

		#endregion //Constants	

		#region Data Members

		private T[] _availableItems = new T[ObjectPool<T>.MaxSize ];
		private Func<T> _factoryMethod;
		/// <summary>
		/// Count of stored items and also the index of the next free slot; items occupy slots 0 to
		/// _freeIndex - 1.
		/// </summary>
		private Int32 _freeIndex;

		#endregion //Data Members	

		#region Methods

		public T GetItem()
		{
			// An empty pool creates a fresh item, so GetItem never returns null unless the factory
			// does.
			if ( this._freeIndex == 0 )
				return this._factoryMethod();

			// Predecrement pops the top slot, e.g. with _freeIndex 3 this returns slot 2 and
			// leaves 2 items.
			return this._availableItems[ --this._freeIndex ];
		}

		public void OnItemReleased( T item )
		{
			// When all 1024 slots are full the item is simply dropped rather than growing the
			// array.
			if ( this._freeIndex == ObjectPool<T>.MaxSize )
				return;

			// Stores then post-increments, the mirror of GetItem's predecrement; releasing the
			// same item twice stores it twice, so callers must release each item once.
			this._availableItems[ this._freeIndex++ ] = item;
		}


		#endregion //Methods	
	}

	#endregion //ObjectPool<T> class

	#region ObjectPool<T, TArg> class

	/// <summary>
	/// Same stack pooling as ObjectPool&lt;T&gt;, but items are built or rebuilt from a per-request
	/// argument, so every returned item reflects the argument it was requested with.
	/// </summary>
	internal class ObjectPool<T, TArg> where T : class
	{
		#region Constructor
		public ObjectPool( Func<TArg, T> factoryMethod, Action<T, TArg> reInitializeMethod )
		{
			this._factoryMethod = factoryMethod;
			this._reInitializeMethod = reInitializeMethod;
		}
		#endregion //Constructor

		#region Constants

		private const Int32 MaxSize = 1024;

		#endregion //Constants	

		#region Data Members

		private T[] _availableItems = new T[ ObjectPool<T, TArg>.MaxSize ];
		private Func<TArg, T> _factoryMethod;
		private Int32 _freeIndex;
		private Action<T, TArg> _reInitializeMethod;

		#endregion //Data Members	

		#region Methods

		/// <summary>
		/// New items receive the argument through the factory, and recycled ones through the
		/// reinitialize callback before being returned.
		/// </summary>
		public T GetItem( TArg argument )
		{
			if ( this._freeIndex == 0 )
				return this._factoryMethod( argument );

			var value = this._availableItems[ --this._freeIndex ];
			this._reInitializeMethod( value, argument );
			return value;
		}

		public void OnItemReleased( T item )
		{
			if ( this._freeIndex == ObjectPool<T, TArg>.MaxSize )
				return;

			this._availableItems[ this._freeIndex++ ] = item;
		}


		#endregion //Methods	
	}

	#endregion //ObjectPool<T, TArg> class
}

namespace Synetors.Calculations.Engine
{
	using Synetors.Calculations.Engine;

	#region System Internal/Private Classes


	#region DBNumHelper

	/// <summary>
	/// Turns numbers into East Asian native numeral text: digit tables supply the glyph for each
	/// digit, and factor strings supply place-value characters indexed 1 to 3 within a group and 4
	/// to 6 for successive groups.
	/// </summary>
	internal class DBNumHelper
	{
		#region Private Constants

		/// <summary>
		/// Each factor string is indexed by position: 0 for the unit marker, 1 to 3 for the second
		/// to fourth places, and 4 to 6 for the larger group markers used by TranslateNumber.
		/// </summary>
		private const string kr1Num = "一十百千万億兆";
		private const string ch1Num = "一十百千万亿兆";
		private const string tc1Num = "一十百千萬億兆";
		private const string ja1Num = "一十百千万億兆";

		private const string kr2Num = "壹拾百阡萬億兆";
		private const string ch2Num = "壹拾佰仟万亿兆";
		private const string tc2Num = "壹拾佰仟萬億兆";
		private const string ja2Num = "壱拾百阡萬億兆";

		#endregion //Private Constants
	
		#region Private Members

		/// <summary>
		/// Digit tables are indexed by digit value 0 to 9; the 1-suffixed tables serve dbNum 1 and
		/// the 2-suffixed ones serve dbNum 2.
		/// </summary>
		private static string[] kr1 = { "０", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
		private static string[] ch1 = { "○", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
		private static string[] tc1 = { "○", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
		private static string[] ja1 = { "〇", "一", "二", "三", "四", "五", "六", "七", "八", "九" };

		private static string[] kr2 = { "零", "壹", "貳", "參", "四", "伍", "六", "七", "八", "九" };
		private static string[] ch2 = { "零", "壹", "贰", "叁", "肆", "伍", "陆", "柒", "捌", "玖" };
		private static string[] tc2 = { "零", "壹", "貳", "參", "肆", "伍", "陸", "柒", "捌", "玖" };
		private static string[] ja2 = { "〇", "壱", "弐", "参", "四", "伍", "六", "七", "八", "九" };

		/// <summary>
		/// Used for dbNum 3 regardless of locale, but TranslateNumber still needs a factor string
		/// from a supported locale.
		/// </summary>
		private static string[] wide = { "０", "１", "２", "３", "４", "５", "６", "７", "８", "９" };

		#endregion //Private Members 

		#region Internal Methods
		/// <summary>
		/// Accepts 1 to 4, though GetNativeDigits has tables only for 1 to 3, so a dbNum of 4 makes
		/// TranslateNumber return null.
		/// </summary>
		internal static bool IsValidDBNum(int dbNum)
		{
			return 1 <= dbNum && dbNum <= 4;
		}

		/// <summary>
		/// A locale counts as supported only when it appears in the switch below, probed with dbNum
		/// 1.
		/// </summary>
		internal static bool IsValidDBNumLocale(int lcid)
		{
			return GetNativeDigits(lcid, 1) != null;
		}

		/// <summary>
		/// Returns null for any locale not in the switch when dbNum is 1 or 2, and for any dbNum
		/// other than 1, 2 or 3.
		/// </summary>
		internal static string[] GetNativeDigits(int lcid, int dbNum)
		{
			if (dbNum == 3)
				return wide;
			if (dbNum == 1 || dbNum == 2)
			{
				switch (lcid)
				{
					case 0x0004:
					case 0x0804:
					case 0x1004:
					case 0x7804:
						return dbNum == 1 ? ch1 : ch2;
					case 0x0404:
					case 0x0C04:
					case 0x1404:
					case 0x7C04:
						return dbNum == 1 ? tc1 : tc2;
					case 0x0012:
					case 0x0412:
						return dbNum == 1 ? kr1 : kr2;
					case 0x0011:
					case 0x0411:
						return dbNum == 1 ? ja1 : ja2;
				}
			}

			return null;
		}

		internal static string GetNativeFactors(int lcid, int dbNum)
		{
			// dbNum 1 and 3 share the 1-suffixed factor strings; only dbNum 2 selects the
			// 2-suffixed ones.
			if (1 <= dbNum && dbNum <= 3)
			{
				switch (lcid)
				{
					case 0x0004:
					case 0x0804:
					case 0x1004:
					case 0x7804:
						return dbNum == 2 ? ch2Num : ch1Num;
					case 0x0404:
					case 0x0C04:
					case 0x1404:
					case 0x7C04:
						return dbNum == 2 ? tc2Num : tc1Num;
					case 0x0012:
					case 0x0412:
						return dbNum == 2 ? kr2Num : kr1Num;
					case 0x0011:
					case 0x0411:
						return dbNum == 2 ? ja2Num : ja1Num;
				}
			}

			return null;
		}

		/// <summary>
		/// Walks the number from its least significant digit upward, inserting text at the front,
		/// so factors are inserted before their digit and end up to its right. For example, 205
		/// with dbNum 1 gives digits[5], skips the zero tens digit, then inserts factors[2] and
		/// digits[2], producing digits[2] factors[2] digits[5].
		/// </summary>
		internal static string TranslateNumber(int lcid, int dbNum, ulong number, int requiredNumberOfDigits = 0)
		{
			string[] digits = GetNativeDigits(lcid, dbNum);
			string factors = GetNativeFactors(lcid, dbNum);
			if (factors == null || digits == null)
			{
				return null;
			}
			
			// With these tables a leading 1 before a place factor is omitted, e.g. 10 becomes just
			// factors[1], while a units digit of 1 is always written.
			bool skip = ((digits == wide) || (digits == ja1));
			// In dbNum 2 a lone unit-position 1 inside a group is not preceded by factors[0].
			bool spell2 = (dbNum == 2);

			StringBuilder result = new StringBuilder();
			int nDigit = 1;
			int nFactor = 0;
			// Zero returns the zero glyph directly, before the loop, so requiredNumberOfDigits
			// padding is not applied to it.
			if (number == 0)
			{
				return digits[0] ?? "";
			}

			// Once set, this stays true, and every higher digit, zeros included, is written as a
			// bare glyph.
			bool useHighNums = false;
			while (number != 0)
			{
				uint dig = (uint)(number % 10);
				// Switches when at least 17 digits are present, either at position 13 with 10000
				// or more still remaining, or at position 17 and beyond.
				if ((nDigit >= 17) || ((nDigit == 13) && (number >= 10000)))
				{
					useHighNums = true;
				}
				if (useHighNums)
				{
					// factors[6] is inserted once, to the right of the block of bare glyphs.
					if (nFactor != 6)
					{
						nFactor = 6;
						result.Insert(0, factors[6]);
					}
					result.Insert(0, digits[dig]);
				}
				else if (dig > 0)
				{
					if (nDigit >= 5)
					{
						// Positions 5 to 8 map to factors[4] and 9 to 12 to factors[5]; e.g.
						// nDigit 7 gives (7 - 5) / 4 + 4 = 4.
						int factor = ((nDigit - 5) / 4) + 4;
						// A group marker is inserted only for the first nonzero digit met in that
						// group, so an all-zero group gets no marker.
						if (factor != nFactor)
						{
							result.Insert(0, factors[factor]);
							nFactor = factor;
						}
						// Position inside the group: nDigit 7 gives unit 2, so factors[2] follows
						// the digit, as in the hundreds place.
						int unit = ((nDigit - 5) % 4);
						if ((unit > 0) || (!spell2 && (dig == 1)))
						{
							result.Insert(0, factors[unit]);
						}
					}
					else if (nDigit == 2)
					{
						result.Insert(0, factors[1]);
					}
					else if (nDigit == 3)
					{
						result.Insert(0, factors[2]);
					}
					else if (nDigit == 4)
					{
						result.Insert(0, factors[3]);
					}
					// Zero digits never reach here, which is why zeros inside a number produce no
					// text.
					if ((nDigit == 1) || !skip || (dig > 1))
					{
						result.Insert(0, digits[dig]);
					}
				}
				nDigit++;
				// Subtracting the digit first makes the division exact; it is the same as number /
				// 10.
				number = (number - dig) / 10;
			}

			// After the loop nDigit is one past the digit count, so 7 with requiredNumberOfDigits
			// 3 gets two leading zero glyphs.
			for (; nDigit <= requiredNumberOfDigits; nDigit++)
				result.Insert(0, digits[0]);

			return result.ToString();
		}

		#endregion //Internal Methods 
	}

	#endregion //DBNumHelper

	#region CalendarUtilities

	internal static class CalendarUtilities
	{
		#region Extension Methods

		/// <summary>
		/// Counts the eras the calendar defines.
		/// </summary>
		public static int GetNumberOfEras(this System.Globalization.Calendar calendar) 
			{ return calendar.Eras.Length; }

		#endregion //Extension Methods	
    
		#region Methods


		/// <summary>
		/// Returns 0 for a null culture instead of throwing.
		/// </summary>
		public static int GetLocaleId(System.Globalization.CultureInfo culture)
		{


			return culture == null ? 0 : culture.LCID;
		}

		#endregion //Methods
	}

	#endregion //Calendar Utilities

	#region CalcNumberException
	/// <summary>
	/// Internal exception type with the three standard constructors, all forwarding to
	/// CalculationException.
	/// </summary>
	internal class CalcNumberException : CalculationException
	{
		#region Constructors

		public CalcNumberException( )
			: base( )
		{
		}

		public CalcNumberException( string message )
			: base( message )
		{
		}

		public CalcNumberException( string message, Exception innerException )
			: base( message, innerException )
		{
		}
		#endregion // Constructors
	}
	#endregion // CalcNumberException
	#endregion //System Internal Classes

	#region System Visible Classes

	#region CalculationValueException
	/// <summary>
	/// Public exception type with the three standard constructors, all forwarding to
	/// CalculationException.
	/// </summary>
	public class CalculationValueException : CalculationException
	{
		#region Constructors

		public CalculationValueException( )
			: base( )
		{
		}

		public CalculationValueException( string message )
			: base( message )
		{
		}

		public CalculationValueException( string message, Exception innerException )
			: base( message, innerException )
		{
		}
		#endregion // Constructors 
	}
	#endregion // CalculationExceptionValue

	#endregion //System Visible Classes
}

namespace Synetors.Calculations.Engine
{
	#region UltraCalcFormulaStates
	/// <summary>
	/// Packs formula flags into one integer: bit 0x01 is RecalcVisible and bit 0x02 is
	/// RecalcDeferred. The default value has both false.
	/// </summary>
	internal struct UltraCalcFormulaStates
	{
		#region Members
		private Int32 formulaStates;
		#endregion // Members

		#region Properties

		#region RecalcVisible
		public Boolean RecalcVisible
		{
			// Each setter sets or clears only its own bit, leaving the other flag unchanged.
			get { return (this.formulaStates & 0x01) != 0; }
			set
			{
				if (value)
					this.formulaStates |= 0x01;
				else
					this.formulaStates &= ~0x01;
			}
		}
		#endregion // RecalcVisible

		#region RecalcDeferred
		public Boolean RecalcDeferred
		{
			get { return (this.formulaStates & 0x02) != 0; }
			set
			{
				if (value)
					this.formulaStates |= 0x02;
				else
					this.formulaStates &= ~0x02;
			}
		}
		#endregion // RecalcDeferred

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Clears both flags at once.
		/// </summary>
		public void Reset()
		{
			this.formulaStates = 0;
		}

		#endregion // Methods
	}
	#endregion // UltraCalcFormulaStates

	#region CalculationReferenceError

	/// <summary>
	/// Implementation of <see cref="ICalculationReference"/> used to represent reference errors (e.g. #REF!).
	/// </summary>
	public class CalculationReferenceError : ICalculationReference
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of <see cref="CalculationReferenceError"/>.
		/// </summary>
		/// <param name="reference">String representation of the reference.</param>
		public CalculationReferenceError(string reference)
			: this(reference, (string)null)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="CalculationReferenceError"/>.
		/// </summary>
		/// <param name="reference">String representation of the reference.</param>
		/// <param name="exception">Exception which caused the error. Its message is used.</param>
		public CalculationReferenceError(string reference, Exception exception)
			: this(reference, exception == null ? null : exception.Message)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="CalculationReferenceError"/>.
		/// </summary>
		/// <param name="reference">String representation of the reference.</param>
		/// <param name="message">String representation of the error.</param>
		public CalculationReferenceError(string reference, string message)
		{
			this.message = message;
			this.reference = reference;
			// The flags live in a mutable struct field, so the explicit RecalcDeferred and
			// RecalcVisible properties change this field in place; copying it to a local or making
			// it readonly would lose their writes.
			this.formulaStates = new UltraCalcFormulaStates();
		}
		#endregion Constructors

		#region Properties

		#region Message

		/// <summary>
		/// Error message.
		/// </summary>
		public string Message
		{
			get { return this.message; }
		}

		#endregion // Message

		#endregion Properties

		#region Members

		private UltraCalcFormulaStates formulaStates;
		private string message;
		private string reference;

		#endregion Members

		#region ICalculationReference

		/// <summary>
		/// The error object has no context, formula, parent or references, and it cannot create
		/// further references.
		/// </summary>
		object ICalculationReference.Context { get { return null; } }

		ICalculationReference ICalculationReference.CreateReference(string reference)
		{
			return null;
		}

		ICalculationReference ICalculationReference.CreateRange(string fromReference, string toReference)
		{
			return null;
		}

		/// <summary>
		/// Returns the argument unchanged instead of resolving anything.
		/// </summary>
		ICalculationReference ICalculationReference.ResolveReference(ICalculationReference reference, ResolveReferenceType referenceType)
		{
			return reference;
		}

		bool ICalculationReference.IsDisposedReference
		{
			get { return false; }
		}

		string ICalculationReference.AbsoluteName
		{
			get { return this.reference; }
		}

		string ICalculationReference.ElementName
		{
			get { return this.reference; }
		}

		/// <summary>
		/// Each read builds a new CalculationValue holding a Reference error; assigned values are
		/// discarded by the empty setter.
		/// </summary>
		CalculationValue ICalculationReference.Value
		{
			get { return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Reference)); }
			set { }
		}

		bool ICalculationReference.HasRelativeIndex
		{
			get { return false; }
		}

		bool ICalculationReference.HasAbsoluteIndex
		{
			get { return false; }
		}

		bool ICalculationReference.HasScopeAll
		{
			get { return false; }
		}

		void ICalculationReference.MarkRelativeIndices(ICalculationReference reference)
		{
		}

		ICalculationFormula ICalculationReference.Formula { get { return null; } }

		bool ICalculationReference.RecalcDeferred
		{
			get { return this.formulaStates.RecalcDeferred; }
			set { this.formulaStates.RecalcDeferred = value; }
		}

		bool ICalculationReference.RecalcVisible
		{
			get { return this.formulaStates.RecalcVisible; }
			set { this.formulaStates.RecalcVisible = value; }
		}

		ICalculationReferenceCollection ICalculationReference.References
		{
			get { return null; }
		}

		bool ICalculationReference.IsEnumerable
		{
			get { return false; }
		}

		bool ICalculationReference.IsDataReference
		{
			get { return false; }
		}

		ICalculationReference ICalculationReference.Parent
		{
			get { return null; }
		}

		/// <summary>
		/// Uses reference identity, so an error object contains only itself.
		/// </summary>
		bool ICalculationReference.ContainsReference(ICalculationReference reference)
		{
			return this == reference;
		}

		bool ICalculationReference.IsSubsetReference(ICalculationReference reference)
		{
			return false;
		}

		bool ICalculationReference.IsSiblingReference(ICalculationReference reference)
		{
			return false;
		}

		ICalculationReference[] ICalculationReference.GetChildReferences(ChildReferenceType referenceType)
		{
			return null;
		}

		/// <summary>
		/// Returns an empty string even though AbsoluteName and ElementName return the reference
		/// text.
		/// </summary>
		string ICalculationReference.NormalizedAbsoluteName
		{
			get { return string.Empty; }
		}

		#endregion ICalculationReference
	}

	#endregion // CalculationReferenceError

	#region CalculationException

	/// <summary>
	/// Base class for exceptions specific to the Calculation Engine.
	/// </summary>
	/// <seealso cref="CalculationManager"/>
	#region CalculationManager Usage
	/// <p class="body">Refer to the table below for a list of specific exceptions for the engine. 
	/// Please see the <see cref="CalculationManager"/> object for more information on programmatically using the engine.
	/// </p>
	/// <br />
	/// <table class="filter" cellpadding="0" cellspacing="0"> 
	/// <tr><td><b>Exception</b></td><td><b>Description</b></td></tr>
	/// <tr><td>CalculationSyntaxException</td><td>This exception is thrown when there is a syntax error in the formula.</td></tr>
	/// <tr><td>CalculationNameException</td><td>This exception is thrown when a name cannot be found or when a duplicate name is found.</td></tr>
	/// <tr><td>CalculationArgumentException</td><td>This exception is thrown when an argument to a function or an expression is invalid.</td></tr>
	/// <tr><td>CalculationValueException</td><td>This exception is thrown when the value of a reference is being requested and it cannot be determined.</td></tr>
	/// <tr><td>CalculationException</td><td>This exception is the base class for all calculation exceptions.</td></tr>
	/// </table>
	/// <br />
	#endregion // CalculationManager Useage
	public class CalculationException : Exception
    {
        #region Constructor
        /// <summary>
        /// The message is built by ConstructMessage before the base constructor runs, and the raw
        /// pieces are kept so the message can be rebuilt later; messageParams must not be null,
        /// since ConstructMessage reads its Length.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
		public CalculationException( string messageRaw, int line, int column, object[] messageParams )
			: base( ConstructMessage( messageRaw, line, column, messageParams ) )
		{
			this.messageRaw = messageRaw;
			this.line = line;
			this.column = column;
			this.messageParams = messageParams;
		}
		#endregion // Constructor

		#region MessageParams

		/// <summary>
		/// A unique sentinel object matched by reference identity, so no other argument value can
		/// be mistaken for it.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public static readonly object LocationPlaceholder = new object();

		/// <summary>
		/// Copies the parameters and swaps every LocationPlaceholder entry for the "Error_Location"
		/// resource text formatted with the line and column, then formats messageRaw with the
		/// result. The caller's array is left unmodified.
		/// </summary>
		private static string ConstructMessage( string messageRaw, int line, int column, object[] messageParams )
		{
			object[] messageParams2 = new object[ messageParams.Length ];
			for ( int i = 0; i < messageParams.Length; i++ )
			{
				object messageParam = messageParams[ i ];

				if ( messageParam == LocationPlaceholder )
				{
					messageParams2[ i ] = Utilities.GetString( "Error_Location", line, column );
				}
				else
				{
					messageParams2[ i ] = messageParam;
				}
			}
			// messageRaw must contain format items that match messageParams, or String.Format
			// throws.
			return String.Format( messageRaw, messageParams2 );
		}
		#endregion // MessageParams

		#region Line

		private int line;

		internal int Line { get { return this.line; } }

		#endregion // Line

		#region Column

		private int column;

		internal int Column { get { return this.column; } }

		#endregion // Column

		#region ErrorLocationRaw

		/// <summary>
		/// Looks up the same resource key as ConstructMessage, but without line and column
		/// arguments.
		/// </summary>
		internal string ErrorLocationRaw { get { return Utilities.GetString( "Error_Location" ); } }

		#endregion // ErrorLocationRaw

		#region MessageParams

		private object[] messageParams;

		internal object[] MessageParams { get { return this.messageParams; } }

		#endregion // MessageParams

		#region MessageRaw

		private string messageRaw;

		internal string MessageRaw { get { return this.messageRaw; } }

		#endregion // MessageRaw

        #region HasDynamicMessage
        /// <summary>
        /// True only when the four-argument constructor received a non-null messageRaw; the
        /// standard constructors leave messageRaw null.
        /// </summary>
        internal bool HasDynamicMessage { get { return this.messageRaw != null; } }
        #endregion // HasDynamicMessage

        #region Constructors

        /// <summary>
        /// Creates a new instance of this exception.
        /// </summary>
        public CalculationException( )
            : base( )
        {
        }

        /// <summary>
        /// Creates a new instance of this exception.
        /// </summary>
        /// <param name="message">Detailed error message.</param>
        public CalculationException( string message )
            : base( message )
        {
        }

        /// <summary>
        /// Creates a new instance of this exception.
        /// </summary>
        /// <param name="message">Detailed error message.</param>
        /// <param name="innerException">Inner exception.</param>
        public CalculationException( string message, Exception innerException )
            : base( message, innerException )
        {
        }
        #endregion // Constructors
    }
	#endregion //CalculationException
}
