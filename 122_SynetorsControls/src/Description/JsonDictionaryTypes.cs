namespace Synetors.Controls.Description
{
	/// <summary>
	/// The kind of a JSON value; the short names are other callers' words for the same kinds.
	/// </summary>
	public enum JsonDictionaryValueType
	{
		StringValue,
		NumberValue,
		BooleanValue,
		NullValue,
		String = StringValue,
		Number = NumberValue,
		Boolean = BooleanValue
	}

	/// <summary>
	/// The tokens the JSON lexer hands the parser.
	/// </summary>
	internal enum JsonDictionaryTokenType
	{
		LeftCurlyBracket,
		RightCurlyBracket,
		LeftSquareBracket,
		RightSquareBracket,
		Colon,
		Comma,
		StringValue,
		NumberValue,
		TrueValue,
		FalseValue,
		NullValue
	}
}
