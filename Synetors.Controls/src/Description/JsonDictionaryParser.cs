/*
 * Turns JSON text into a tree of JsonDictionaryObject, JsonDictionaryArray and JsonDictionaryValue
 * nodes in two passes. JsonDictionaryLexer scans the text into a flat token list, converting
 * numbers, booleans and NaN to their .NET values and keeping string contents with their escape
 * sequences still raw. The parser then descends recursively: each Matches method peeks at one
 * token with a bounds check, and each Parse method consumes tokens from a given index and returns
 * the built node with the index of the next unread token, which the caller continues from. Parse
 * rejects input whose root value does not use up every token.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// parser for json descriptions
	/// </summary>
	[System.ComponentModel.DesignTimeVisible( false )]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class JsonDictionaryParser
	{
		/// <summary>
		/// Parses the given json string to a JsonDictionaryItem
		/// </summary>
		/// <param name="json_">JSON string to parse</param>
		/// <returns>Strongly-typed representation of parsed JSON, of type JsonDictionaryItem</returns>
		[System.Runtime.CompilerServices.DontObfuscate]
		public JsonDictionaryItem Parse(string json_)
		{
			JsonDictionaryLexer lexer = new JsonDictionaryLexer();

			List<JsonDictionaryToken> tokens = lexer.Lex(json_);

			JsonDictionaryParseResult parseResult = this.ParseTokens(tokens);

			// Example: the text {} 1 lexes to three tokens, but the object ends at index 2, so the
			// trailing number raises this exception.
			if (parseResult.CurrPosition != tokens.Count)
			{
				throw new InvalidOperationException("content past expected end at: " + parseResult.CurrPosition);
			}

			return parseResult.Result;
		}

		private JsonDictionaryParseResult ParseTokens(List<JsonDictionaryToken> tokens)
		{
			// The root may be an object, an array or a single scalar; empty or whitespace-only
			// input yields no tokens, so every Matches check fails and ParseValue throws with
			// position 0.
			if ( MatchesObject( tokens, 0, tokens.Count ) )
			{
				return ParseObject( tokens, 0, tokens.Count );
			}
			else if ( MatchesArray( tokens, 0, tokens.Count ) )
			{
				return ParseArray( tokens, 0, tokens.Count );
			}
			else
			{
				return ParseValue(tokens, 0, tokens.Count);
			}
		}

		private JsonDictionaryParseResult ParseValue(List<JsonDictionaryToken> tokens, int currPosition, int fullLen)
		{
			// Only scalar tokens are handled here; callers test for an opening brace or bracket
			// first, so a bracket, colon or comma reaching this point ends in the exception below.
			if ( MatchesString( tokens, currPosition, fullLen ) )
			{
				return this.ParseString(tokens, currPosition, fullLen);
			}
			else if ( MatchesNumber( tokens, currPosition, fullLen ) )
			{
				return this.ParseNumber( tokens, currPosition, fullLen );
			}
			else if ( MatchesBoolean( tokens, currPosition, fullLen ) )
			{
				return this.ParseBoolean( tokens, currPosition, fullLen );
			}
			else if ( MatchesNull( tokens, currPosition, fullLen ) )
			{
				return this.ParseNull( tokens, currPosition, fullLen );
			}

			throw new InvalidOperationException("expected json value at: " + currPosition);
		}

		private JsonDictionaryParseResult ParseNull(List<JsonDictionaryToken> tokens, int currPosition, int fullLen)
		{
			// store token
			JsonDictionaryToken token = tokens[currPosition];
			// Consumes exactly one token; the lexer sets no Value on null tokens, so the node
			// built below carries a null Value with type NullValue.
			currPosition++;

			if (token.Type != JsonDictionaryTokenType.NullValue)
			{
				throw new InvalidOperationException("expected null value at: " + currPosition);
			}

			// process
			// create object
			JsonDictionaryValue value = new JsonDictionaryValue()
			{
				Value = token.Value,
				Type = JsonDictionaryValueType.NullValue
			};

			JsonDictionaryParseResult result = new JsonDictionaryParseResult()
			{
				Result = value,
				CurrPosition = currPosition
			};

			return result;
		}

		private bool MatchesNull(List<JsonDictionaryToken> tokens, int currPosition, int fullLen)
		{
			// Bounds check used by every Matches method: an index at or past fullLen reports no
			// match instead of indexing past the end of the list.
			if (currPosition > fullLen - 1)
			{
				return false;
			}

			if (tokens[currPosition].Type == JsonDictionaryTokenType.NullValue)
			{
				return true;
			}

			return false;
		}

		private JsonDictionaryParseResult ParseBoolean(List<JsonDictionaryToken> tokens, int currPosition, int fullLen)
		{
			// store token
			JsonDictionaryToken token = tokens[currPosition];
			// The lexer already stored true or false as a bool in token.Value, so the node holds a
			// boxed bool that GetBoolean can cast directly.
			currPosition++;

			if (token.Type != JsonDictionaryTokenType.TrueValue &&
				token.Type != JsonDictionaryTokenType.FalseValue)
			{
				throw new InvalidOperationException("expected boolean at: " + currPosition);
			}

			// process
			// create object
			JsonDictionaryValue value = new JsonDictionaryValue()
			{
				Value = token.Value,
				Type = JsonDictionaryValueType.BooleanValue
			};

			JsonDictionaryParseResult result = new JsonDictionaryParseResult()
			{
				Result = value,
				CurrPosition = currPosition
			};

			return result;
		}

		private bool MatchesBoolean(List<JsonDictionaryToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition > fullLen - 1)
			{
				return false;
			}

			if (tokens[currPosition].Type == JsonDictionaryTokenType.TrueValue ||
				tokens[currPosition].Type == JsonDictionaryTokenType.FalseValue)
			{
				return true;
			}

			return false;
		}

		private JsonDictionaryParseResult ParseNumber(List<JsonDictionaryToken> tokens, int currPosition, int fullLen)
		{
			// store token
			JsonDictionaryToken token = tokens[currPosition];
			// token.Value is already a double, including NaN, double.MaxValue and double.MinValue
			// produced by the lexer, so GetNumber can unbox it with a double cast.
			currPosition++;

			if (token.Type != JsonDictionaryTokenType.NumberValue)
			{
				throw new InvalidOperationException("expected number at: " + currPosition);
			}

			// process
			// create object
			JsonDictionaryValue value = new JsonDictionaryValue()
			{
				Value = token.Value,
				Type = JsonDictionaryValueType.NumberValue
			};

			JsonDictionaryParseResult result = new JsonDictionaryParseResult()
			{
				Result = value,
				CurrPosition = currPosition
			};

			return result;
		}

		private bool MatchesNumber(List<JsonDictionaryToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition > fullLen - 1)
			{
				return false;
			}

			if (tokens[currPosition].Type == JsonDictionaryTokenType.NumberValue)
			{
				return true;
			}

			return false;
		}

		private JsonDictionaryParseResult ParseArray(List<JsonDictionaryToken> tokens, int currPosition, int fullLen)
		{
			JsonDictionaryArray array = new JsonDictionaryArray();

			// Precondition: the current token is an opening square bracket; callers check this
			// with MatchesArray before calling.
			if (tokens[currPosition].Type == JsonDictionaryTokenType.LeftSquareBracket)
			{
				currPosition++;
			}
			else
			{
				throw new InvalidOperationException("expected left square bracket at: " + currPosition);
			}

			List<JsonDictionaryItem> results = new List<JsonDictionaryItem>();
			// Runs until a closing square bracket or the end of the tokens; a comma token is
			// simply stepped over, and any other token starts a nested array, object or scalar
			// whose parse result supplies the next index. Example: [1,[2]] gives Items holding a
			// number node and an array node with one number.
			while (currPosition < fullLen)
			{
				JsonDictionaryToken token = tokens[currPosition];

				if (token.Type == JsonDictionaryTokenType.RightSquareBracket)
				{
					break;
				}

				if (this.MatchesComma(tokens, currPosition, fullLen))
				{
					currPosition++;
				}
				else
				{
					JsonDictionaryParseResult parseResult;

					if (this.MatchesArray(tokens, currPosition, fullLen))
					{
						parseResult = this.ParseArray(tokens, currPosition, fullLen);
					}
					else if (this.MatchesObject(tokens, currPosition, fullLen))
					{
						parseResult = this.ParseObject(tokens, currPosition, fullLen);
					}
					else
					{
						parseResult = this.ParseValue(tokens, currPosition, fullLen);
					}

					results.Add(parseResult.Result);
					currPosition = parseResult.CurrPosition;
				}
			}

			// Consumes the closing bracket, so the returned index points just past the array.
			if (tokens[currPosition].Type != JsonDictionaryTokenType.RightSquareBracket)
			{
				throw new InvalidOperationException("expected right curly brace at: " + currPosition);
			}
			else
			{
				currPosition++;
			}

			// Items keeps source order and is an empty array, not null, for [].
			array.Items = results.ToArray();

			JsonDictionaryParseResult result = new JsonDictionaryParseResult()
			{
				Result = array,
				CurrPosition = currPosition
			};

			return result;
		}

		private bool MatchesComma(List<JsonDictionaryToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition > fullLen - 1)
			{
				return false;
			}

			if (tokens[currPosition].Type == JsonDictionaryTokenType.Comma)
			{
				return true;
			}

			return false;
		}

		private JsonDictionaryParseResult ParseObject(List<JsonDictionaryToken> tokens, int currPosition, int fullLen)
		{
			JsonDictionaryObject obj = new JsonDictionaryObject();

			if (tokens[currPosition].Type == JsonDictionaryTokenType.LeftCurlyBracket)
			{
				currPosition++;
			}
			else
			{
				throw new InvalidOperationException("expected left curly brace at: " + currPosition);
			}

			// Each member is a string token, a colon and a value; commas between members are
			// stepped over as in ParseArray.
			while (currPosition < fullLen)
			{
				JsonDictionaryToken token = tokens[currPosition];

				if (token.Type == JsonDictionaryTokenType.RightCurlyBracket)
				{
					break;
				}

				if (this.MatchesComma(tokens, currPosition, fullLen))
				{
					currPosition++;
				}
				else if (this.MatchesString(tokens, currPosition, fullLen))
				{
					// parse name
					JsonDictionaryParseResult parseResult = this.ParseString(tokens, currPosition, fullLen);

					// The key is the unescaped string from ParseString; unquoted keys arrive here
					// too, because the lexer turns a bare name followed by a colon into a string
					// token.
					JsonDictionaryValue nameValue = (JsonDictionaryValue)parseResult.Result;

					currPosition = parseResult.CurrPosition;

					if (this.MatchesColon(tokens, currPosition, fullLen))
					{
						currPosition++;

						// Value dispatch mirrors ParseArray: nested object, nested array,
						// otherwise a scalar.
						if (this.MatchesObject(tokens, currPosition, fullLen))
						{
							parseResult = this.ParseObject(tokens, currPosition, fullLen);
						}
						else if (this.MatchesArray(tokens, currPosition, fullLen))
						{
							parseResult = this.ParseArray(tokens, currPosition, fullLen);
						}
						else
						{
							parseResult = this.ParseValue(tokens, currPosition, fullLen);
						}

						currPosition = parseResult.CurrPosition;

						// The indexer keeps first-seen key order and overwrites on duplicates, so
						// {"a":1,"a":2} ends with one key a holding 2 in its original place.
						obj[(string)nameValue.Value] = parseResult.Result;
					}
					else
					{
						throw new InvalidOperationException("expected colon after name in object at: " + currPosition);
					}

				}
				else
				{
					throw new InvalidOperationException("expected name or end of object at: " + currPosition);
				}
			}

			// Consumes the closing brace so the caller resumes at the following token.
			if (tokens[currPosition].Type == JsonDictionaryTokenType.RightCurlyBracket)
			{
				currPosition++;
			}
			else
			{
				throw new InvalidOperationException("expected right curly brace at: " + currPosition);
			}

			JsonDictionaryParseResult result = new JsonDictionaryParseResult()
			{
				Result = obj,
				CurrPosition = currPosition
			};

			return result;
		}

		private bool MatchesColon(List<JsonDictionaryToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition > fullLen - 1)
			{
				return false;
			}

			if (tokens[currPosition].Type == JsonDictionaryTokenType.Colon)
			{
				return true;
			}

			return false;
		}

		private JsonDictionaryParseResult ParseString(List<JsonDictionaryToken> tokens, int currPosition, int fullLen)
		{
			// store token
			JsonDictionaryToken token = tokens[currPosition];
			// The lexer keeps escape sequences raw, so the Unescape call below is where they
			// become real characters; both keys and string values pass through here.
			currPosition++;

			if (token.Type != JsonDictionaryTokenType.StringValue)
			{
				throw new InvalidOperationException("expected string at: " + currPosition);
			}

			// process
			// create object
			JsonDictionaryValue value = new JsonDictionaryValue()
			{
				Value = JsonDictionaryItem.Unescape((string)token.Value),
				Type = JsonDictionaryValueType.StringValue
			};

			JsonDictionaryParseResult result = new JsonDictionaryParseResult()
			{
				Result = value,
				CurrPosition = currPosition
			};

			return result;
		}

		private bool MatchesString(List<JsonDictionaryToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition > fullLen - 1)
			{
				return false;
			}

			if (tokens[currPosition].Type == JsonDictionaryTokenType.StringValue)
			{
				return true;
			}

			return false;
		}

		private bool MatchesArray(List<JsonDictionaryToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition > fullLen - 1)
			{
				return false;
			}

			if (tokens[currPosition].Type == JsonDictionaryTokenType.LeftSquareBracket)
			{
				return true;
			}

			return false;
		}

		private bool MatchesObject(List<JsonDictionaryToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition > fullLen - 1)
			{
				return false;
			}

			if (tokens[currPosition].Type == JsonDictionaryTokenType.LeftCurlyBracket)
			{
				return true;
			}

			return false;
		}
	}

	/// <summary>
	/// Return value of every Parse method: the built node and the index of the first token not yet
	/// consumed.
	/// </summary>
	internal class JsonDictionaryParseResult
	{
		public JsonDictionaryItem Result { get; set; }

		public int CurrPosition { get; set; }
	}

	/// <summary>
	/// Character scanner: each LexHelper call skips whitespace, emits at most one token and returns
	/// the index where scanning continues.
	/// </summary>
	internal class JsonDictionaryLexer
	{
		public JsonDictionaryLexer()
		{

		}

		/// <summary>
		/// A null input throws on the Length read. Trailing whitespace makes the last LexHelper
		/// call return fullLen without adding a token, which ends the loop.
		/// </summary>
		public List<JsonDictionaryToken> Lex(string input)
		{
			int currPosition = 0;
			int len = input.Length;

			List<JsonDictionaryToken> tokens = new List<JsonDictionaryToken>();

			while (currPosition < len)
			{
				currPosition = this.LexHelper(tokens, currPosition, len, input);
			}

			return tokens;
		}

		private int LexHelper(List<JsonDictionaryToken> tokens, int currPosition, int fullLen, string input)
		{
			// Only space, tab, CR and LF count as whitespace; other control characters fall
			// through to the unexpected-character error.
			while (currPosition < fullLen && this.IsWhitespace(input[currPosition]))
			{
				currPosition++;
			}

			if (currPosition > fullLen - 1)
			{
				return currPosition;
			}

			char curr = input[currPosition];

			if (curr == '{')
			{
				tokens.Add(new JsonDictionaryToken()
				{
					Type = JsonDictionaryTokenType.LeftCurlyBracket
				});

				return currPosition + 1;
			}

			if (curr == '}')
			{
				tokens.Add(new JsonDictionaryToken()
				{
					Type = JsonDictionaryTokenType.RightCurlyBracket
				});

				return currPosition + 1;
			}

			if (curr == '[')
			{
				tokens.Add(new JsonDictionaryToken()
				{
					Type = JsonDictionaryTokenType.LeftSquareBracket
				});

				return currPosition + 1;
			}

			if (curr == ']')
			{
				tokens.Add(new JsonDictionaryToken()
				{
					Type = JsonDictionaryTokenType.RightSquareBracket
				});

				return currPosition + 1;
			}

			if (curr == ':')
			{
				tokens.Add(new JsonDictionaryToken()
				{
					Type = JsonDictionaryTokenType.Colon
				});

				return currPosition + 1;
			}

			if (curr == ',')
			{
				tokens.Add(new JsonDictionaryToken()
				{
					Type = JsonDictionaryTokenType.Comma
				});

				return currPosition + 1;
			}

			// Scanning starts after the opening quote; a backslash makes the following character
			// be skipped, so an escaped quote does not end the string.
			if (curr == '"')
			{
				string value = "";

				int i = currPosition;
				bool foundClosingQuote = false;

				i = currPosition + 1;

				while (i < fullLen)
				{
					if (input[i] == '\\')
					{
						if (i + 1 < fullLen)
						{
							i++;
						}
					}
					else if (input[i] == '"')
					{
						foundClosingQuote = true;
						break;
					}

					i++;
				}

				// A string still open at the end of input, including one ending in a lone
				// backslash, is rejected.
				if (!foundClosingQuote)
				{
					throw new InvalidOperationException("missing end quote for string starting at position: " + currPosition);
				}

				// Takes the text between the quotes with escapes still raw. Example: for "ab" at
				// index 0 the closing quote is at i = 3, so the length is 3 - 1 - 0 = 2 and the
				// value is ab.
				value = input.Substring(currPosition + 1, (i - 1) - currPosition);

				currPosition = i + 1;

				tokens.Add(new JsonDictionaryToken()
				{
					Type = JsonDictionaryTokenType.StringValue,
					Value = value
				});

				return currPosition;
			}

			// Keywords match case-insensitively, so TRUE and True are accepted, but only when the
			// next character is not a letter or digit; otherwise, as with truex, scanning falls
			// through to the bare-name branch below.
			if (curr == 't' ||
				curr == 'T')
			{
				if (currPosition + "true".Length <= fullLen &&
					input.Substring(currPosition, "true".Length).ToLower() == "true" &&
					(currPosition + "true".Length == fullLen || !this.IsAlphaNumeric(input[currPosition + "true".Length])))
				{
					currPosition += "true".Length;

					tokens.Add(new JsonDictionaryToken()
					{
						Type = JsonDictionaryTokenType.TrueValue,
						Value = true
					});

					return currPosition;
				}
			}

			if (curr == 'f' ||
				curr == 'F')
			{
				if (currPosition + "false".Length <= fullLen &&
					input.Substring(currPosition, "false".Length).ToLower() == "false" &&
					(currPosition + "false".Length == fullLen || !this.IsAlphaNumeric(input[currPosition + "false".Length])))
				{
					currPosition += "false".Length;

					tokens.Add(new JsonDictionaryToken()
					{
						Type = JsonDictionaryTokenType.FalseValue,
						Value = false
					});

					return currPosition;
				}
			}

			if (curr == 'n' ||
				curr == 'N')
			{
				if (currPosition + "null".Length <= fullLen &&
					input.Substring(currPosition, "null".Length).ToLower() == "null" &&
					(currPosition + "null".Length == fullLen || !this.IsAlphaNumeric(input[currPosition + "null".Length])))
				{
					currPosition += "null".Length;

					tokens.Add(new JsonDictionaryToken()
					{
						Type = JsonDictionaryTokenType.NullValue
					});

					return currPosition;
				}
			}

			// Numbers start with a minus sign or an ASCII digit and are read by a small state
			// machine: the inNegative state, set from the start, takes integer digits; a dot
			// switches to inFraction and e or E to inExponent, which accepts a sign before its
			// digits. A character that fits no state sets done and is left unconsumed.
			if (curr == '-' ||
				this.IsDigit(curr))
			{
				int i = currPosition;

				bool inNegative = true;
				bool inFraction = false;
				bool inExponent = false;
				string value = "";
				bool done = false;

				if (curr == '-')
				{
					value += curr.ToString();
					i++;
				}

				while (i < fullLen)
				{
					char lastChar = input[i];

					if (inExponent)
					{
						if (lastChar == '-')
						{
							value += lastChar.ToString();

							i++;
						}

						if (lastChar == '+')
						{
							value += lastChar.ToString();

							i++;
						}

						if (i < fullLen)
						{
							lastChar = input[i];
						}

						if (!this.IsDigit(lastChar))
						{
							done = true;
							break;
						}

						value += lastChar.ToString();

						i++;
					}
					else if (inFraction)
					{
						if (lastChar == 'e' ||
							lastChar == 'E')
						{
							value += lastChar.ToString();

							i++;
							inExponent = true;
						}
						else if (!this.IsDigit(lastChar))
						{
							done = true;
							break;
						}
						else
						{
							value += lastChar.ToString();

							i++;
						}
					}
					else if (inNegative)
					{
						if (lastChar == '.')
						{
							value += lastChar.ToString();

							i++;
							inFraction = true;
						}
						else if (lastChar == 'e' ||
							lastChar == 'E')
						{
							value += lastChar.ToString();

							i++;
							inExponent = true;
						}
						else if (!this.IsDigit(lastChar))
						{
							done = true;
							break;
						}
						else
						{
							value += lastChar.ToString();

							i++;
						}
					}
				}

				// When the input ran out mid-number, a value ending in e, E or a dot is rejected,
				// so text ending with 1. fails here.
				if (!done)
				{
					if (value[value.Length - 1] == 'E' ||
						value[value.Length - 1] == 'e' ||
						value[value.Length - 1] == '.')
					{
						throw new InvalidOperationException("expected end of number starting at: " + currPosition);
					}
				}

				// i points at the first character not part of the number, which the next LexHelper
				// call reads.
				currPosition = i;

				// These exact texts are mapped directly to double.MaxValue and double.MinValue
				// instead of going through double.Parse; every other number is parsed with the
				// invariant culture, so a comma is never taken as a decimal separator.
				if (value == "1.79769313486232E+308")
				{
					tokens.Add(new JsonDictionaryToken()
					{
						Type = JsonDictionaryTokenType.NumberValue,
						Value = double.MaxValue
					});
				}
				else if (value == "-1.79769313486232E+308")
				{
					tokens.Add(new JsonDictionaryToken()
					{
						Type = JsonDictionaryTokenType.NumberValue,
						Value = double.MinValue
					});
				}
				else
				{
					tokens.Add(new JsonDictionaryToken()
					{
						Type = JsonDictionaryTokenType.NumberValue,
						Value = double.Parse(value,
							System.Globalization.NumberStyles.Float,
							System.Globalization.CultureInfo.InvariantCulture)
					});
				}

				return currPosition;
			}

			// A bare name: letters and digits are collected, spaces and tabs inside it are
			// skipped, and CR or LF ends it. Followed by a colon it becomes a string token for an
			// unquoted key, with the colon left for the next call; for example my key: yields the
			// key mykey.
			if (this.IsAlpha(curr))
			{
				string name = "";

				int i = currPosition;
				bool hasColon = false;

				i = currPosition;
				while (i < fullLen)
				{
					if (input[i] == '\r' ||
						input[i] == '\n')
					{
						break;
					}

					if (this.IsWhitespace(input[i]))
					{
						i++;
						continue;
					}

					if (input[i] == ':')
					{
						hasColon = true;
						break;
					}

					if (!this.IsAlphaNumeric(input[i]))
					{
						break;
					}

					name += input[i].ToString();

					i++;
				}

				if (!hasColon)
				{
					// Without a colon only the exact, case-sensitive name NaN is accepted, as a
					// NaN number token; NaN is also the text double.NaN gives with the invariant
					// culture, which the value writer uses.
					if (name == "NaN")
					{
						currPosition = i;

						tokens.Add(new JsonDictionaryToken()
						{
							Type = JsonDictionaryTokenType.NumberValue,
							Value = double.NaN
						});
					}
					else
					{
						throw new InvalidOperationException("invalidly formed name starting at position: " + currPosition);
					}
				}
				else
				{
					currPosition = i;

					tokens.Add(new JsonDictionaryToken()
					{
						Type = JsonDictionaryTokenType.StringValue,
						Value = name
					});
				}

				return currPosition;
			}

			// Any other character, such as a plus sign or a single quote, is an error.
			throw new InvalidOperationException("unexpected character: " + curr + " at position: " + currPosition);
		}

		private bool IsAlphaNumeric(char curr)
		{
			return char.IsLetterOrDigit(curr);
		}

		private bool IsAlpha(char curr)
		{
			return char.IsLetter(curr);
		}

		/// <summary>
		/// Only ASCII 0 to 9, unlike IsAlpha and IsAlphaNumeric, which use the Unicode letter and
		/// digit categories.
		/// </summary>
		private bool IsDigit(char curr)
		{
			return (curr == '0') ||
				(curr == '1') ||
				(curr == '2') ||
				(curr == '3') ||
				(curr == '4') ||
				(curr == '5') ||
				(curr == '6') ||
				(curr == '7') ||
				(curr == '8') ||
				(curr == '9');
		}

		private bool IsWhitespace(char v)
		{
			return v == '\r' || v == '\n' || v == ' ' || v == '\t';
		}
	}

	/// <summary>
	/// Value holds a double, a bool or the raw string for value tokens and stays null for
	/// punctuation and null tokens.
	/// </summary>
	internal class JsonDictionaryToken
	{
		public JsonDictionaryTokenType Type { get; set; }

		public object Value { get; set; }
	}
}
