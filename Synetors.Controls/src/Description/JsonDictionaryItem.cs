/*
 * Base node of the JSON tree: ToJson creates a JsonWriter, lets the virtual ToJsonHelper append
 * text to it and returns the result, so subclasses only override ToJsonHelper and a bare base
 * instance renders as an empty string. Escape and Unescape are shared static helpers: the parser
 * unescapes raw string tokens, and the object and value nodes escape keys and strings on output.
 */
using System;
using System.Linq;
using System.Text;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// base class for json elements
	/// </summary>
	[System.ComponentModel.DesignTimeVisible( false )]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class JsonDictionaryItem 
	{
		/// <summary>
		/// Converts this JSON object to a JSON string
		/// </summary>
		/// <returns></returns>
		public string ToJson()
		{
			JsonWriter writer = new JsonWriter();

			this.ToJsonHelper(writer);

			return writer.ToString();
		}

		/// <summary>
		/// Converts this json object to string and stores to writer
		/// </summary>
		/// <param name="writer">JsonWriter to write data</param>
		protected internal virtual void ToJsonHelper(JsonWriter writer)
		{
		}

		internal protected static string Escape(string val)
		{
			if (val == null)
			{
				return null;
			}

			// Backslashes are doubled first; otherwise the backslashes inserted for tab, quote, CR
			// and LF would be doubled too.
			return val.Replace("\\", "\\\\")
				.Replace("\t", "\\t")
				.Replace("\"", "\\\"")
				.Replace("\r", "\\r")
				.Replace("\n", "\\n");
		}

		internal protected static string Unescape(string val)
		{
			if (val == null)
			{
				return null;
			}

			int escapeStart = -1;

			StringBuilder result = new StringBuilder();

			for (int i = 0; i < val.Length; i++)
			{
				// escapeStart is -1 outside an escape; a backslash opens one and the next
				// character decides what is appended, e.g. a backslash followed by n gives a line
				// feed.
				if (val[i] == '\\' && escapeStart == -1)
				{
					escapeStart = i;
				}
				else if (escapeStart == -1)
				{
					result.Append(val[i]);
				}
				else
				{
					if (val[i] == 'n')
					{
						result.Append("\n");

						escapeStart = -1;
					}
					else if (val[i] == 'r')
					{
						result.Append("\r");

						escapeStart = -1;
					}
					else if (val[i] == 't')
					{
						result.Append("\t");

						escapeStart = -1;
					}
					else if (val[i] == '\"')
					{
						result.Append("\"");

						escapeStart = -1;
					}
					else if (val[i] == '\\')
					{
						result.Append("\\");

						escapeStart = -1;
					}
					else if (val[i] == 'u' && i + 4 < val.Length && IsHex(val, i + 1, 4))
					{
						// \uXXXX is the character with that UTF-16 code.
						result.Append((char)Convert.ToInt32(val.Substring(i + 1, 4), 16));
						i += 4;

						escapeStart = -1;
					}
					else
					{
						// Unknown escapes are kept as both characters; a lone backslash at the
						// very end is dropped because the loop ends before it is resolved.
						result.Append("\\" + val[i]);

						escapeStart = -1;
					}
				}
			}

			return result.ToString();
		}

		private static bool IsHex(string val, int start, int length)
		{
			for (int i = start; i < start + length; i++)
			{
				if (!Uri.IsHexDigit(val[i]))
				{
					return false;
				}
			}
			return true;
		}
	}
}
