using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Synetors.Calculations.Engine;

namespace Synetors.Documents.Core
{
	/// <summary>
	/// Formats a value with a spreadsheet number format (TEXT function). Up to four sections
	/// (positive;negative;zero;text); date and time codes (y, m, d, h, s, AM/PM), digit codes
	/// (0 # , . % E+, passed to .NET custom formats) and quoted or escaped literals. Colour and condition brackets are ignored.
	/// </summary>
	internal class ValueFormatter
	{
		private List<string> sections = new List<string>( );
		private CultureInfo culture;

		public ValueFormatter( string format, CultureInfo culture, object options )
		{
			this.culture = culture ?? CultureInfo.InvariantCulture;

			// Sections split at semicolons outside quotes.
			StringBuilder section = new StringBuilder( );
			bool inQuotes = false;
			for ( int i = 0; i < format.Length; i++ )
			{
				char c = format[ i ];
				if ( c == '"' )
					inQuotes = !inQuotes;
				else if ( c == '\\' && i + 1 < format.Length && !inQuotes )
				{
					section.Append( c ).Append( format[ ++i ] );
					continue;
				}
				else if ( c == ';' && !inQuotes )
				{
					this.sections.Add( section.ToString( ) );
					section.Clear( );
					continue;
				}
				section.Append( c );
			}
			this.sections.Add( section.ToString( ) );
		}

		/// <summary>
		/// A NaN value means there is no number, and the text is formatted instead.
		/// </summary>
		public bool TryFormatValue( double value, string text, out string result )
		{
			result = null;
			try
			{
				if ( double.IsNaN( value ) )
				{
					string textSection = this.sections.Count > 3 ? this.sections[ 3 ] : this.sections[ 0 ];
					result = textSection.IndexOf( '@' ) >= 0 ? textSection.Replace( "\"", string.Empty ).Replace( "@", text ) : text;
					return true;
				}

				string section = this.sections[ 0 ];
				if ( value < 0 && this.sections.Count > 1 )
				{
					section = this.sections[ 1 ];
					value = -value;
				}
				else if ( value == 0 && this.sections.Count > 2 )
					section = this.sections[ 2 ];

				section = StripBrackets( section, ref value );
				if ( section.Trim( ).Length == 0 || string.Equals( section.Trim( ), "General", StringComparison.OrdinalIgnoreCase ) )
					result = value.ToString( this.culture );
				else if ( IsDateFormat( section ) )
				{
					DateTime? date = CalculationValue.ExcelDateToDateTime( value );
					if ( !date.HasValue )
						return false;
					result = date.Value.ToString( ToDateTimeFormat( section ), this.culture );
				}
				else
					// Digit codes, quoted literals and backslash escapes read the same in .NET.
					result = value.ToString( section, this.culture );

				return true;
			}
			catch ( FormatException )
			{
				return false;
			}
		}

		// [Red], [>100] and the like choose colours and conditions; only elapsed-time brackets
		// such as [h] would need the value, and they are read as plain codes.
		private static string StripBrackets( string section, ref double value )
		{
			StringBuilder sb = new StringBuilder( );
			bool inQuotes = false;
			for ( int i = 0; i < section.Length; i++ )
			{
				char c = section[ i ];
				if ( c == '"' )
					inQuotes = !inQuotes;
				if ( c == '[' && !inQuotes )
				{
					int end = section.IndexOf( ']', i );
					string code = end > i ? section.Substring( i + 1, end - i - 1 ) : string.Empty;
					if ( code.Trim( 'h', 'H', 'm', 'M', 's', 'S' ).Length == 0 )
						sb.Append( code );
					i = end < 0 ? section.Length : end;
					continue;
				}
				if ( c == '_' && !inQuotes && i + 1 < section.Length )
				{
					sb.Append( ' ' );
					i++;
					continue;
				}
				if ( c == '*' && !inQuotes && i + 1 < section.Length )
				{
					i++;
					continue;
				}
				sb.Append( c );
			}
			return sb.ToString( );
		}

		private static bool IsDateFormat( string section )
		{
			bool inQuotes = false;
			foreach ( char c in section )
			{
				if ( c == '"' )
					inQuotes = !inQuotes;
				else if ( !inQuotes && "yYdDhHsS".IndexOf( c ) >= 0 )
					return true;
				else if ( !inQuotes && ( c == '0' || c == '#' ) )
					return false;
				else if ( !inQuotes && ( c == 'm' || c == 'M' ) )
					return true;
			}
			return false;
		}

		private static string ToDateTimeFormat( string section )
		{
			StringBuilder sb = new StringBuilder( );
			bool ampm = section.IndexOf( "AM/PM", StringComparison.OrdinalIgnoreCase ) >= 0;
			bool lastWasHour = false;
			for ( int i = 0; i < section.Length; i++ )
			{
				char c = section[ i ];
				int run = 1;
				while ( i + run < section.Length && char.ToLowerInvariant( section[ i + run ] ) == char.ToLowerInvariant( c ) )
					run++;

				switch ( char.ToLowerInvariant( c ) )
				{
					case 'y':
						sb.Append( run <= 2 ? "yy" : "yyyy" );
						break;
					case 'd':
						sb.Append( 'd', Math.Min( run, 4 ) );
						break;
					case 'h':
						sb.Append( ampm ? 'h' : 'H', Math.Min( run, 2 ) );
						lastWasHour = true;
						i += run - 1;
						continue;
					case 's':
						sb.Append( 's', Math.Min( run, 2 ) );
						break;
					case 'm':
						// Minutes right after an hour or right before seconds; months otherwise.
						string rest = section.Substring( i + run ).TrimStart( ':', ' ' );
						bool minutes = run <= 2 && ( lastWasHour || rest.StartsWith( "s", StringComparison.OrdinalIgnoreCase ) );
						sb.Append( minutes ? 'm' : 'M', Math.Min( run, 4 ) );
						break;
					case 'a':
						if ( string.Compare( section, i, "AM/PM", 0, 5, StringComparison.OrdinalIgnoreCase ) == 0 )
						{
							sb.Append( "tt" );
							i += 4;
							continue;
						}
						sb.Append( "'a'" );
						break;
					case '"':
						int end = section.IndexOf( '"', i + 1 );
						if ( end < 0 )
							end = section.Length;
						sb.Append( '\'' ).Append( section, i + 1, end - i - 1 ).Append( '\'' );
						i = end;
						continue;
					case '\\':
						if ( i + 1 < section.Length )
							sb.Append( '\\' ).Append( section[ ++i ] );
						continue;
					default:
						if ( char.IsLetter( c ) )
							sb.Append( '\\' );
						sb.Append( c, run );
						break;
				}
				if ( char.ToLowerInvariant( c ) != 'h' && ":. ".IndexOf( c ) < 0 )
					lastWasHour = false;
				i += run - 1;
			}
			return sb.ToString( );
		}
	}
}
