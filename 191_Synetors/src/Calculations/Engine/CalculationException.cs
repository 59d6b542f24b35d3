namespace Synetors.Calculations.Engine
{
	using System;
	using System.ComponentModel;

	/// <summary>
	/// Exception that is thrown when there is an error calculating a calculation reference.
	/// </summary>
	public class CalculationException : Exception
	{
		/// <summary>
		/// This uniquely identifies the location in the messageParams when 
		/// an external agent (like the designer) wants to replace the values of 
		/// the line & column in the message with a dynamically specified value
		/// For instance, when using an external editor of some kind we don't necessarily
		/// want the line:column to refer to the line:column in the formula (or whatever text 
		/// is being edited) but rather to the line:column in the editor itself.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static readonly object LocationPlaceholder = new object();
		
		/// <summary>
		/// Initializes a new instance of the CalculationException class.
		/// </summary>
		public CalculationException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the CalculationException class with a specified error message.
		/// </summary>
		public CalculationException( string message ) : base( message )
		{
		}

		/// <summary>
		/// Initializes a new instance of the CalculationException class with a specified 
		/// error message and inner exception.
		/// </summary>
		public CalculationException( string message, Exception innerException ) : base( message, innerException )
		{
		}

		/// <summary>
		/// Initializes a new instance of the CalculationException class for the exception thrown by the parser.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public CalculationException( string messageRaw, int line, int column, object[] messageParams ) : this(ConstructMessage(messageRaw, line, column, messageParams))
		{
			// These fields are set after the chained constructor has already formatted Message, so
			// they keep the unformatted text and the caller's array for later re-formatting.
			this.messageRaw		= messageRaw;
			this.line			= line;
			this.column			= column;
			this.messageParams	= messageParams;
		}
    
		/// <summary>
		/// messageParams must not be null. The placeholder is matched by reference, so only the
		/// LocationPlaceholder instance itself is replaced, with the line and column text. The
		/// caller's array is copied, not modified, so MessageParams still holds the placeholder.
		/// </summary>
		private static string ConstructMessage( string messageRaw, int line, int column, object[] messageParams )
		{
			//Since we need to find out if the messageParams contain the
			//LocationPlaceholder we need to do some processing before
			//calling string.format
			object[] myMessageParams = new object[messageParams.Length];

			for ( int i = 0; i < messageParams.Length; i++ )
			{
				object value = messageParams[i];
				if ( value == LocationPlaceholder )
					myMessageParams[i] = SR.GetString("Error_Location", new object[] { line, column });
				else
					myMessageParams[i] = value;
			}

			// messageRaw is a composite format string; an index beyond messageParams.Length makes
			// string.Format throw FormatException.
			return string.Format( messageRaw, myMessageParams );
		}

		/// <summary>
		/// The raw message passed in the CTOR for the parser exception
		/// </summary>
		internal string MessageRaw
		{
			get { return this.messageRaw; }
		}

		/// <summary>
		/// The params used to formatting the MessageRaw
		/// </summary>
		internal object[] MessageParams
		{
			get { return this.messageParams; }
		}

		internal int Line
		{
			get { return line; }
		}

		internal int Column
		{
			get { return column; }
		}

		/// <summary>
		/// Returns true if this exception did NOT just have a hard-coded
		/// message.
		/// </summary>
		internal bool HasDynamicMessage
		{
			// Only the four-argument constructor sets messageRaw; the other constructors leave it
			// null.
			get { return null != this.messageRaw; }
		}

		internal string ErrorLocationRaw
		{
			// This is the location template without line and column filled in, for callers that
			// substitute their own position.
			get { return SR.GetString("Error_Location"); }
		}

		private string	messageRaw;
		private int		line;
		private int		column;
		private object[]messageParams;
	}
}
