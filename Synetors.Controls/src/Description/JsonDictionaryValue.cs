using System;
using System.Globalization;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// wraps a boolean, string, number or null json value
	/// </summary>
	[System.ComponentModel.DesignTimeVisible( false )]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class JsonDictionaryValue : JsonDictionaryItem
	{
		/// <summary>
		/// Gets or sets Value property of this JsonDictionaryValue
		/// </summary>
		/// <remarks>The exact content varies based on Type parameter.</remarks>
		[System.Runtime.CompilerServices.DontObfuscate]
		public object Value { get; set; }

		/// <summary>
		/// Gets or sets the Type property for this JsonDictionaryValue
		/// </summary>
		public JsonDictionaryValueType Type { get; set; }

		/// <summary>
		/// Converts this json object to string and stores to writer
		/// </summary>
		/// <param name="writer">JsonWriter to write data</param>
		protected internal override void ToJsonHelper(JsonWriter writer)
		{
			switch (this.Type)
			{
				case JsonDictionaryValueType.BooleanValue:
					if ((bool)this.Value)
					{
						writer.Write("true");
					}
					else
					{
						writer.Write("false");
					}

					break;
				case JsonDictionaryValueType.NullValue:
					writer.Write("null");
					break;

				case JsonDictionaryValueType.NumberValue:

					object val = Value;

					// A boxed int cannot be unboxed straight to double, so it is converted first;
					// other numeric types would still fail the cast below.
					if ( val is int)
					{
						val = (double)(int)val;
					}

					// Invariant culture keeps "." as the separator; NaN prints as "NaN", which the
					// lexer reads back.
					writer.Write(((double)val).ToString(CultureInfo.InvariantCulture));

					break;
				case JsonDictionaryValueType.StringValue:

					// A null string value is written as an empty string, not as null.
					string valString = this.Value != null ? Escape((string)this.Value) : "";

					writer.Write("\"" + valString + "\"");

					break;
			}
		}
	}
}
