/*
 * Turns filter text into a syntax tree using top-down operator precedence. Parse lexes the text
 * into tokens. ParseExpression then alternates two steps: NullDenotation reads a prefix item (a
 * not, a parenthesised group, a function name, a dotted or slashed member path, or a literal), and
 * LeftDenotation attaches a binary operator or a call's argument list to the tree read so far. The
 * loop goes on while the next token's binding power exceeds the caller's limit. Each step receives
 * the token list and a position and returns a FilterSyntaxParseResult with the node, the position
 * after it and any errors. An error result is passed up unchanged, while some literal readers
 * throw InvalidOperationException instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Synetors    {
	/// <summary>
	/// Has no fields, so the same instance can parse one text after another without carrying
	/// anything over.
	/// </summary>
	internal class FilterSyntaxParser
	{
		/// <summary>
		/// Lexes the text, parses from token 0, then checks that every token was consumed. For
		/// tokens [Identifier, EqToken, IntegerLiteral, CloseParen], parsing stops at the close
		/// paren because its binding power is 0. The result keeps its tree and gains "content past
		/// expected end at: 3". When parsing already failed part way, the returned position usually
		/// falls short of the end too, so this message is added after the first one.
		/// </summary>
		public FilterSyntaxParseResult Parse(string text)
		{
			FilterSyntaxLexer lexer = new FilterSyntaxLexer();
			List<FilterSyntaxToken> tokens = lexer.Lex(text);

			FilterSyntaxParseResult result = ParseTokens(tokens);
			if (result.CurrPosition != tokens.Count)
			{
				Error(result, "content past expected end at: " + result.CurrPosition);
			}
			return result;
		}

		/// <summary>
		/// Appends to the result's own list instead of throwing, so the caller still gets the tree
		/// and can read every message through AllErrorsString.
		/// </summary>
		private void Error(FilterSyntaxParseResult result, string v)
		{
			// for now just collect the errors.
			result.Errors.Add(v);
		}
		/// <summary>
		/// Builds a fresh result with no tree and one message. The collection initializer adds to
		/// the list the constructor already created, so HasErrors is true on return.
		/// </summary>
		private FilterSyntaxParseResult EmptyError(string v, int currPosition)
		{
			return new FilterSyntaxParseResult() { CurrPosition = currPosition, Errors = { v } };
		}
		/// <summary>
		/// Starts at token 0 with limit 0, so any operator with a positive binding power may extend
		/// the top-level expression.
		/// </summary>
		private FilterSyntaxParseResult ParseTokens(List<FilterSyntaxToken> tokens)
		{
			int currPosition = 0;
			int fullLen = tokens.Count;
			return ParseExpression(tokens, currPosition, fullLen);
		}
		// reentrant each time returns a left side tree
		private FilterSyntaxParseResult LeftDenotation(List<FilterSyntaxToken> tokens, int currPosition, int fullLen, FilterSyntaxExpressionSyntax left)
		{
			// if we are at the end then return an error
			if (currPosition > fullLen - 1)
				return EmptyError("expected op", currPosition);
			// Runs only while the current token's binding power beats the caller's limit. The
			// operator's own power becomes the limit for its right operand, which groups
			// same-level operators to the left. For a sub b sub c, the first right side is parsed
			// with limit 90 and stops before the second sub, since 90 is not greater than 90. The
			// loop in ParseExpression then builds (a sub b) sub c.
			if (!CurrentTokenIsBinaryOperator(tokens, currPosition, fullLen))
				return EmptyError("expected op", currPosition);
			FilterSyntaxToken op = tokens[currPosition];
			int rightBindingPower = BindingPower(tokens, currPosition, fullLen);

			// An open paren right after an expression is a call on that expression, so the paren
			// is left in place for the argument reader and the computed binding power is not used
			// on this path.
			if (op.Type == FilterSyntaxTokenType.OpenParen)
				return ParseMethodCallExpression(tokens, currPosition, fullLen, left);
			// Moves past the operator so the right operand starts at the next token.
			currPosition++;
			FilterSyntaxParseResult rightRslt = ParseExpression(tokens, currPosition, fullLen, rightBindingPower);
			// An error in the right operand discards the whole binary node, including the left
			// side already built.
			if (rightRslt.HasErrors)
				return rightRslt;
			currPosition = rightRslt.CurrPosition;
			// The new node becomes the left side for the next pass of the caller's loop; Operation
			// holds the operator's token type, such as AddToken.
			return new FilterSyntaxParseResult() { Result = new FilterSyntaxBinaryOperatorExpressionSyntax() { Left = left, Operation = op.Type, Right = rightRslt.Result }, CurrPosition = currPosition };


		}

		// use when there is not left hand side
		private FilterSyntaxParseResult NullDenotation(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			// if we are at the end then return an error
			if (currPosition > fullLen - 1)
				return EmptyError("expected op or expression", currPosition);
			// For example, not a eq b and c gives (not (a eq b)) and c: eq at 40 passes the
			// operand's limit of 20, and and at 20 does not.
			if (CurrentTokenIsUnaryOperator(tokens, currPosition, fullLen))
			{
				FilterSyntaxToken op = tokens[currPosition];
				// not takes the binding power of and, so and/or end its operand but comparisons do not.
				int rightBindingPower = 20;
				currPosition++;
				FilterSyntaxParseResult rightRslt = ParseExpression(tokens, currPosition, fullLen, rightBindingPower);
				if (rightRslt.HasErrors)
					return rightRslt;
				currPosition = rightRslt.CurrPosition;
				return new FilterSyntaxParseResult()
				{
					Result = new FilterSyntaxUnaryOperatorExpressionSyntax()
					{
						Op = op.Type,
						Expression = rightRslt.Result
					},
					CurrPosition = currPosition
				};
			}
			// A group resets the limit to 0 so any operator may appear inside it. A close paren at
			// the stop position is consumed, and the inner tree is wrapped in a parenthesis node
			// so the grouping stays visible in the tree.
			if (CurrentTokenIs(tokens, currPosition, fullLen, FilterSyntaxTokenType.OpenParen))
			{
				currPosition++;
				FilterSyntaxParseResult exprRslt = ParseExpression(tokens, currPosition, fullLen, 0);
				if (exprRslt.HasErrors) return exprRslt;
				currPosition = exprRslt.CurrPosition;
				if (CurrentTokenIs(tokens, currPosition, fullLen, FilterSyntaxTokenType.CloseParen))
					currPosition++;
				return new FilterSyntaxParseResult()
				{
					Result = new FilterSyntaxParenthesisExpressionSyntax
					{
						Expression = exprRslt.Result
					},
					CurrPosition = currPosition
				};
			}
			// Tested before member paths because Identifier also counts as a method-name token. An
			// identifier followed by '(' is read as a bare name, and the '(' at power 140 then
			// makes the loop in ParseExpression build a call. An identifier followed by '.' or '/'
			// falls through to the member path.
			if (MatchesMethodName(tokens, currPosition, fullLen))
				return ParseMethodName(tokens, currPosition, fullLen);
			if (MatchesMemberExpression(tokens, currPosition, fullLen))
				return ParseMemberExpression(tokens, currPosition, fullLen);
			if (MatchesPrimitiveLiteral(tokens, currPosition, fullLen))
				return ParsePrimitiveLiteral(tokens, currPosition, fullLen);

			// Reached for tokens no branch accepts, such as a leading close paren, comma or binary
			// operator.
			return EmptyError("expected lhs for expression", currPosition);
		}
		/// <summary>
		/// Reads a prefix item, then keeps handing the tree so far to LeftDenotation while the next
		/// token binds tighter than rightBindingPower. The position travels inside the results, so
		/// each step resumes where the last one stopped. For a add b mul c at limit 0, a is read
		/// and add (90) beats 0. Its right side is parsed with limit 90, where mul (130) beats 90,
		/// giving a add (b mul c).
		/// </summary>
		private FilterSyntaxParseResult ParseExpression(List<FilterSyntaxToken> tokens, int currPosition, int fullLen, int rightBindingPower = 0)
		{
			FilterSyntaxParseResult left = NullDenotation(tokens, currPosition, fullLen);
			if (left.HasErrors)
				return left;
			currPosition = left.CurrPosition;
			// The test is strictly greater, so an operator equal to the limit ends this level.
			// Tokens with no listed power, and the end of input, give 0 and end the loop for every
			// limit callers pass.
			while (BindingPower(tokens, currPosition, fullLen) > rightBindingPower)
			{
				left = LeftDenotation(tokens, currPosition, fullLen, left.Result);
				if (left.HasErrors)
					return left;
				currPosition = left.CurrPosition;
			}
			// Returns a fresh result with the tree and the stop position; failed steps already
			// returned above, so this one carries no errors.
			return new FilterSyntaxParseResult() { Result = left.Result, CurrPosition = currPosition };
		}
		/// <summary>
		/// Arithmetic operators on the same level share a value, 90 or 130; comparisons range from
		/// 30 to 80, and and/or are 20 and 10. This makes arithmetic bind tighter than comparisons,
		/// and comparisons tighter than logic.
		/// </summary>
		private int BindingPower(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			// Past the end counts as 0, which ends every precedence loop.
			if (currPosition >= fullLen)
				return 0;
			// The open paren's 140 makes a call bind to the item just before it: in a mul f(b),
			// the right side of mul has limit 130, and the '(' at 140 beats it, so f(b) is built
			// first. Comparisons have different values, so a eq b lt c nests as a eq (b lt c),
			// while a lt b eq c gives (a lt b) eq c.
			switch (tokens[currPosition].Type)
			{
				case FilterSyntaxTokenType.AndToken:
					return 20;
				case FilterSyntaxTokenType.OrToken:
					return 10;
				case FilterSyntaxTokenType.EqToken:
					return 40;
				case FilterSyntaxTokenType.NeToken:
					return 30;
				case FilterSyntaxTokenType.LtToken:
					return 80;
				case FilterSyntaxTokenType.LeToken:
					return 60;
				case FilterSyntaxTokenType.GtToken:
					return 70;
				case FilterSyntaxTokenType.GeToken:
					return 50;
				case FilterSyntaxTokenType.AddToken:
					return 90;
				case FilterSyntaxTokenType.SubToken:
					return 90;
				case FilterSyntaxTokenType.MulToken:
					return 130;
				case FilterSyntaxTokenType.DivToken:
					return 130;
				case FilterSyntaxTokenType.ModToken:
					return 130;
				case FilterSyntaxTokenType.OpenParen:
					return 140;
				default:
					// this is assumed for all other cases, for e.g. : 
					// if the current token is a right paren or it could 
					// be something that is not in this list which
					// thus returns a binding power that 
					// indicates the end of the expression
					return 0;
			}
		}
		/// <summary>
		/// Reads one identifier; if a '.' or '/' follows, it hands over to
		/// ParseComplexMemberExpression, which calls back here for the rest. Paths therefore nest
		/// to the right: a/b/c becomes Member a with SubMember (Member b, SubMember c).
		/// </summary>
		private FilterSyntaxParseResult ParseMemberExpression(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition > fullLen - 1)
				return EmptyError("expected identifier", currPosition);
			if (tokens[currPosition].Type != FilterSyntaxTokenType.Identifier)
				return EmptyError("expected identifier", currPosition);

			FilterSyntaxParseResult memberResult = ParseIdentifier(tokens, currPosition, fullLen);
			if (memberResult.HasErrors)
				return memberResult;
			currPosition = memberResult.CurrPosition;
			if (CurrentTokenIs(tokens, currPosition, fullLen, FilterSyntaxTokenType.Dot) ||
				CurrentTokenIs(tokens, currPosition, fullLen, FilterSyntaxTokenType.Slash))
				return ParseComplexMemberExpression(memberResult.Result, tokens, currPosition, fullLen);
			return memberResult;
		}
		/// <summary>
		/// Expects the separator at the current position. A separator with no identifier after it,
		/// as in a/, returns the "expected identifier" error from ParseMemberExpression.
		/// </summary>
		private FilterSyntaxParseResult ParseComplexMemberExpression(FilterSyntaxExpressionSyntax left, List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition > fullLen - 1)
				return EmptyError("expected member separator", currPosition);
			if (tokens[currPosition].Type != FilterSyntaxTokenType.Dot &&
				tokens[currPosition].Type != FilterSyntaxTokenType.Slash)
			{
				return EmptyError("expected member separator", currPosition);
			}
			// consume '.' or '/' token
			currPosition++;
			FilterSyntaxParseResult subMemberResult = ParseMemberExpression(tokens, currPosition, fullLen);
			if (subMemberResult.HasErrors)
				return subMemberResult;
			currPosition = subMemberResult.CurrPosition;

			return new FilterSyntaxParseResult
			{
				Result = new FilterSyntaxMemberExpressionSyntax
				{
					Member = left,
					SubMember = subMemberResult.Result
				},
				CurrPosition = currPosition
			};
		}

		/// <summary>
		/// Wraps a single Identifier token with its Value and advances exactly one token.
		/// </summary>
		private FilterSyntaxParseResult ParseIdentifier(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition > fullLen - 1)
				return EmptyError("expected identifier", currPosition);
			if (tokens[currPosition].Type != FilterSyntaxTokenType.Identifier)
				return EmptyError("expected identifier", currPosition);
			return new FilterSyntaxParseResult
			{
				Result = new FilterSyntaxIdentifierExpressionSyntax
				{
					Token = FilterSyntaxTokenType.Identifier,
					Value = tokens[currPosition].Value,
				},
				CurrPosition = currPosition + 1
			};
		}
		/// <summary>
		/// Checks only the first token; whether a longer path follows is decided while parsing it.
		/// </summary>
		private bool MatchesMemberExpression(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition > fullLen - 1) return false;
			if (tokens[currPosition].Type != FilterSyntaxTokenType.Identifier) return false;
			return true;
		}

		/// <summary>
		/// Parses a full parenthesised group with limit 0 inside. It returns an error when the
		/// input ends or the token after the inner expression is not a close paren.
		/// </summary>
		private FilterSyntaxParseResult ParseParenthesisExpression(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition > fullLen - 1)
				return EmptyError("expected open paren at: " + currPosition, currPosition);
			if (tokens[currPosition].Type != FilterSyntaxTokenType.OpenParen)
				return EmptyError("expected open paren at: " + currPosition, currPosition);
			currPosition++;
			FilterSyntaxParseResult exprRslt = ParseExpression(tokens, currPosition, fullLen);
			if (exprRslt.HasErrors)
				return exprRslt;
			currPosition = exprRslt.CurrPosition;
			if (currPosition > fullLen - 1)
				return EmptyError("expected close paren at: " + currPosition, currPosition);
			if (tokens[currPosition].Type != FilterSyntaxTokenType.CloseParen)
				return EmptyError("expected close paren at: " + currPosition, currPosition);

			// consume the close paren
			currPosition++;
			FilterSyntaxParenthesisExpressionSyntax parensSyn = new FilterSyntaxParenthesisExpressionSyntax() { Expression = exprRslt.Result };
			return new FilterSyntaxParseResult() { Result = parensSyn, CurrPosition = currPosition };
		}
		/// <summary>
		/// True only when an open paren sits at the current position.
		/// </summary>
		private bool MatchesParenthesisExpression(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition > fullLen - 1) return false;

			if (tokens[currPosition].Type == FilterSyntaxTokenType.OpenParen)
				return true;
			return false;
		}

		/// <summary>
		/// Reads arguments until a close paren, each with limit 0. A comma has no binding power, so
		/// each argument stops in front of it, and the comma is skipped here. For f(a, b add 1) the
		/// arguments are a and (b add 1). Calling f() gives an empty array.
		/// </summary>
		private FilterSyntaxParseResult ParseMethodCallExpression(List<FilterSyntaxToken> tokens, int currPosition, int fullLen, FilterSyntaxExpressionSyntax left)
		{
			if (!CurrentTokenIs(tokens, currPosition, fullLen, FilterSyntaxTokenType.OpenParen))
				return EmptyError("expected open paren", currPosition);
			// consume the open paren
			currPosition++;
			List<FilterSyntaxExpressionSyntax> args = new List<FilterSyntaxExpressionSyntax>();

			while (currPosition < fullLen && tokens[currPosition].Type != FilterSyntaxTokenType.CloseParen)
			{
				FilterSyntaxParseResult argRslt = ParseExpression(tokens, currPosition, fullLen);
				if (argRslt.HasErrors)
					return argRslt;
				currPosition = argRslt.CurrPosition;
				args.Add(argRslt.Result);
				// Skipping the comma lets the next pass start at the next argument or at the close
				// paren.
				if (currPosition < fullLen && tokens[currPosition].Type == FilterSyntaxTokenType.Comma)
					currPosition++;
			}
			// Taken when the tokens run out first, as in f(a, with the error position equal to the
			// token count.
			if (currPosition >= fullLen || tokens[currPosition].Type != FilterSyntaxTokenType.CloseParen)
				return EmptyError("expected close paren", currPosition);
			// consume the close paren
			if (currPosition < fullLen && tokens[currPosition].Type == FilterSyntaxTokenType.CloseParen)
				currPosition++;
			FilterSyntaxMethodCallExpressionSyntax methodCallSyn = new FilterSyntaxMethodCallExpressionSyntax() { Method = left, Arguments = args.ToArray() };
			return new FilterSyntaxParseResult() { Result = methodCallSyn, CurrPosition = currPosition };
		}
		/// <summary>
		/// Indexes tokens without a bounds check, so currPosition must be inside the list;
		/// NullDenotation checks the end before calling. True when a method-name token is directly
		/// followed by '('.
		/// </summary>
		private bool MatchesMethodName(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (IsMethodNameToken(tokens[currPosition]) && NextTokenIs(tokens, currPosition, fullLen, FilterSyntaxTokenType.OpenParen))
				return true;
			return false;
		}
		/// <summary>
		/// Keeps the token's own type, such as TrimToken or Identifier, in the identifier node and
		/// consumes only the name, leaving the '(' for LeftDenotation.
		/// </summary>
		private FilterSyntaxParseResult ParseMethodName(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (!IsMethodNameToken(tokens[currPosition])) return EmptyError("expected method name", currPosition);
			return new FilterSyntaxParseResult
			{
				Result = new FilterSyntaxIdentifierExpressionSyntax
				{
					Token = tokens[currPosition].Type,
					Value = tokens[currPosition].Value,
				},
				CurrPosition = currPosition + 1
			};
		}
		/// <summary>
		/// Same test as MatchesMethodName, with the same need for an in-range position.
		/// </summary>
		private bool MatchesMethodCallExpression(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (IsMethodNameToken(tokens[currPosition]) &&
				NextTokenIs(tokens, currPosition, fullLen, FilterSyntaxTokenType.OpenParen))
				return true;
			return false;
		}
		/// <summary>
		/// Out-of-range positions give false instead of throwing.
		/// </summary>
		private bool CurrentTokenIs(List<FilterSyntaxToken> tokens, int currPosition, int fullLen, FilterSyntaxTokenType targetToken)
		{
			if (currPosition >= fullLen) return false;
			return tokens[currPosition].Type == targetToken;
		}
		/// <summary>
		/// False when there is no token after the current one.
		/// </summary>
		private bool NextTokenIs(List<FilterSyntaxToken> tokens, int currPosition, int fullLen, FilterSyntaxTokenType targetToken)
		{
			if (currPosition + 1 >= fullLen) return false;
			return tokens[currPosition + 1].Type == targetToken;
		}

		/// <summary>
		/// Lists the token types that may act as a function name when followed by '('. Identifier
		/// is among them, so a plain identifier can be called as well.
		/// </summary>
		private bool IsMethodNameToken(FilterSyntaxToken filterSyntaxToken)
		{
			switch (filterSyntaxToken.Type)
			{
				case FilterSyntaxTokenType.ReplaceToken:
				case FilterSyntaxTokenType.LengthToken:
				case FilterSyntaxTokenType.CeilingToken:
				case FilterSyntaxTokenType.ConcatToken:
				case FilterSyntaxTokenType.ContainsToken:
				case FilterSyntaxTokenType.DateToken:
				case FilterSyntaxTokenType.DaysToken:
				case FilterSyntaxTokenType.DayToken:
				case FilterSyntaxTokenType.EndsWithToken:
				case FilterSyntaxTokenType.FractionalSecondsToken:
				case FilterSyntaxTokenType.HoursToken:
				case FilterSyntaxTokenType.HourToken:
				case FilterSyntaxTokenType.Identifier:
				case FilterSyntaxTokenType.IndexOfToken:
				case FilterSyntaxTokenType.IsOfToken:
				case FilterSyntaxTokenType.MaxDateTimeToken:
				case FilterSyntaxTokenType.MinDateTimeToken:
				case FilterSyntaxTokenType.MinutesToken:
				case FilterSyntaxTokenType.MinuteToken:
				case FilterSyntaxTokenType.MonthToken:
				case FilterSyntaxTokenType.NowToken:
				case FilterSyntaxTokenType.RoundToken:
				case FilterSyntaxTokenType.SecondsToken:
				case FilterSyntaxTokenType.SecondToken:
				case FilterSyntaxTokenType.StartsWithToken:
				case FilterSyntaxTokenType.SubStringOfToken:
				case FilterSyntaxTokenType.SubstringToken:
				case FilterSyntaxTokenType.TimeToken:
				case FilterSyntaxTokenType.ToLowerToken:
				case FilterSyntaxTokenType.TotalOffsetMinutesToken:
				case FilterSyntaxTokenType.ToUpperToken:
				case FilterSyntaxTokenType.TrimToken:
				case FilterSyntaxTokenType.YearToken:
				case FilterSyntaxTokenType.FloorToken:
				case FilterSyntaxTokenType.CastToken:
				case FilterSyntaxTokenType.EnvToken:
				case FilterSyntaxTokenType.TodayToken:
				case FilterSyntaxTokenType.TomorrowToken:
				case FilterSyntaxTokenType.YesterdayToken:
				case FilterSyntaxTokenType.ThisWeekToken:
				case FilterSyntaxTokenType.NextWeekToken:
				case FilterSyntaxTokenType.LastWeekToken:
				case FilterSyntaxTokenType.ThisMonthToken:
				case FilterSyntaxTokenType.NextMonthToken:
				case FilterSyntaxTokenType.LastMonthToken:
				case FilterSyntaxTokenType.ThisYearToken:
				case FilterSyntaxTokenType.NextYearToken:
				case FilterSyntaxTokenType.LastYearToken:
				case FilterSyntaxTokenType.ThisQuarterToken:
				case FilterSyntaxTokenType.NextQuarterToken:
				case FilterSyntaxTokenType.LastQuarterToken:
				case FilterSyntaxTokenType.Q1Token:
				case FilterSyntaxTokenType.Q2Token:
				case FilterSyntaxTokenType.Q3Token:
				case FilterSyntaxTokenType.Q4Token:
				case FilterSyntaxTokenType.QuarterToDateToken:
				case FilterSyntaxTokenType.YearToDateToken:
				case FilterSyntaxTokenType.TrailingTwelveMonthsToken:
				case FilterSyntaxTokenType.MonthToDateToken:
				case FilterSyntaxTokenType.Last7Token:
				case FilterSyntaxTokenType.Last30Token:
				case FilterSyntaxTokenType.Last365Token:
					return true;
				default: return false;
			}
		}

		/// <summary>
		/// Parses not followed by an expression with limit 0, so the operand runs to the end of the
		/// enclosing level: not a and b gives not (a and b). NullDenotation's limit of 20 gives
		/// (not a) and b.
		/// </summary>
		private FilterSyntaxParseResult ParseNegateOperatorExpression(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (!CurrentTokenIs(tokens, currPosition, fullLen, FilterSyntaxTokenType.NotToken))
				return EmptyError("expected token not", currPosition);
			currPosition++;
			FilterSyntaxParseResult exprRslt = ParseExpression(tokens, currPosition, fullLen);
			if (exprRslt.HasErrors) return exprRslt;
			currPosition = exprRslt.CurrPosition;

			return new FilterSyntaxParseResult()
			{
				Result = new FilterSyntaxUnaryOperatorExpressionSyntax
				{
					Op = FilterSyntaxTokenType.NotToken,
					Expression = exprRslt.Result
				},
				CurrPosition = currPosition
			};
		}
		/// <summary>
		/// True only for a NotToken at the current position.
		/// </summary>
		private bool MatchesNegateOperatorExpression(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (CurrentTokenIs(tokens, currPosition, fullLen, FilterSyntaxTokenType.NotToken))
				return true;
			return false;
		}
		/// <summary>
		/// Builds a binary node whose right side is parsed with limit 0, which nests to the right:
		/// a sub b sub c gives a sub (b sub c).
		/// </summary>
		private FilterSyntaxParseResult ParseBinaryOperatorExpression(FilterSyntaxExpressionSyntax left, List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (!CurrentTokenIsBinaryOperator(tokens, currPosition, fullLen))
				return EmptyError("expected binary expression operator", currPosition);
			FilterSyntaxTokenType opType = tokens[currPosition].Type;

			currPosition++;
			FilterSyntaxParseResult right = ParseExpression(tokens, currPosition, fullLen);
			if (right.HasErrors)
				return right;
			currPosition = right.CurrPosition;
			return new FilterSyntaxParseResult()
			{
				Result = new FilterSyntaxBinaryOperatorExpressionSyntax()
				{
					Left = left,
					Right = right.Result,
					Operation = opType
				},
				CurrPosition = currPosition
			};
		}

		/// <summary>
		/// Includes the open paren so LeftDenotation accepts a call. Every type listed here also
		/// has a binding power above 0 in BindingPower, so the loop in ParseExpression never hands
		/// over a token this check would refuse.
		/// </summary>
		private bool CurrentTokenIsBinaryOperator(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition >= fullLen) return false;
			switch (tokens[currPosition].Type)
			{
				case FilterSyntaxTokenType.OpenParen: // open paren means method call.
				case FilterSyntaxTokenType.AndToken:
				case FilterSyntaxTokenType.OrToken:
				case FilterSyntaxTokenType.EqToken:
				case FilterSyntaxTokenType.NeToken:
				case FilterSyntaxTokenType.LtToken:
				case FilterSyntaxTokenType.LeToken:
				case FilterSyntaxTokenType.GtToken:
				case FilterSyntaxTokenType.GeToken:
				case FilterSyntaxTokenType.AddToken:
				case FilterSyntaxTokenType.SubToken:
				case FilterSyntaxTokenType.MulToken:
				case FilterSyntaxTokenType.DivToken:
				case FilterSyntaxTokenType.ModToken:
					return true;
				default:
					return false;
			}
		}
		/// <summary>
		/// NotToken is the only type treated as a prefix operator.
		/// </summary>
		private bool CurrentTokenIsUnaryOperator(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition >= fullLen) return false;
			FilterSyntaxTokenType type = tokens[currPosition].Type;
			if (type == FilterSyntaxTokenType.NotToken)
				return true;
			return false;
		}

		/// <summary>
		/// Tries the token types in the same order as MatchesPrimitiveLiteral. When nothing matches
		/// it throws instead of returning an error result, so callers test MatchesPrimitiveLiteral
		/// first, as NullDenotation does.
		/// </summary>
		private FilterSyntaxParseResult ParsePrimitiveLiteral(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (MatchesString(tokens, currPosition, fullLen))
				return ParseString(tokens, currPosition, fullLen);
			if (MatchesDateTime(tokens, currPosition, fullLen))
				return ParseDateTime(tokens, currPosition, fullLen);
			if (MatchesNumber(tokens, currPosition, fullLen))
				return ParseNumber(tokens, currPosition, fullLen);
			if (MatchesBoolean(tokens, currPosition, fullLen))
				return ParseBoolean(tokens, currPosition, fullLen);
			if (MatchesNull(tokens, currPosition, fullLen))
				return ParseNull(tokens, currPosition, fullLen);
			throw new InvalidOperationException("expected json value at: " + currPosition);
		}

		private bool MatchesPrimitiveLiteral(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (MatchesString(tokens, currPosition, fullLen)) return true;
			if (MatchesDateTime(tokens, currPosition, fullLen)) return true;
			if (MatchesNumber(tokens, currPosition, fullLen)) return true;
			if (MatchesBoolean(tokens, currPosition, fullLen)) return true;
			if (MatchesNull(tokens, currPosition, fullLen)) return true;

			return false;
		}


		/// <summary>
		/// The null, boolean and number readers each consume one token and throw
		/// InvalidOperationException on a wrong type. The position in that message is already one
		/// past the token because the increment comes first.
		/// </summary>
		private FilterSyntaxParseResult ParseNull(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			FilterSyntaxToken tok = tokens[currPosition];
			currPosition++;
			if (tok.Type != FilterSyntaxTokenType.NullToken)
				throw new InvalidOperationException("expected null value at: " + currPosition);
			FilterSyntaxNullExpressionSyntax val = new FilterSyntaxNullExpressionSyntax { Value = tok.Value, ValueType = tok.Type };
			return new FilterSyntaxParseResult { Result = val, CurrPosition = currPosition };

		}
		private bool MatchesNull(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition > fullLen - 1) return false;
			if (tokens[currPosition].Type == FilterSyntaxTokenType.NullToken) return true;
			return false;
		}
		/// <summary>
		/// Keeps TrueToken or FalseToken as ValueType and passes the token's Value through
		/// unchanged.
		/// </summary>
		private FilterSyntaxParseResult ParseBoolean(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			FilterSyntaxToken tok = tokens[currPosition];
			currPosition++;
			if (tok.Type != FilterSyntaxTokenType.TrueToken && tok.Type != FilterSyntaxTokenType.FalseToken)
				throw new InvalidOperationException("expected boolean at: " + currPosition);

			FilterSyntaxPrimitiveValueExpressionSyntax val = new FilterSyntaxPrimitiveValueExpressionSyntax { Value = tok.Value, ValueType = tok.Type };
			return new FilterSyntaxParseResult { Result = val, CurrPosition = currPosition };
		}
		private bool MatchesBoolean(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition > fullLen - 1) return false;
			if (tokens[currPosition].Type == FilterSyntaxTokenType.TrueToken ||
				tokens[currPosition].Type == FilterSyntaxTokenType.FalseToken)
				return true;
			return false;
		}
		/// <summary>
		/// ValueType tells integer literals from floating-point ones, and Value is passed through
		/// as lexed.
		/// </summary>
		private FilterSyntaxParseResult ParseNumber(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			FilterSyntaxToken tok = tokens[currPosition];
			currPosition++;
			if (tok.Type != FilterSyntaxTokenType.FloatingPointLiteral &&
				tok.Type != FilterSyntaxTokenType.IntegerLiteral)
				throw new InvalidOperationException("expected number at: " + currPosition);
			FilterSyntaxPrimitiveValueExpressionSyntax val = new FilterSyntaxPrimitiveValueExpressionSyntax { Value = tok.Value, ValueType = tok.Type };
			return new FilterSyntaxParseResult { Result = val, CurrPosition = currPosition };
		}
		private bool MatchesNumber(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition > fullLen - 1) return false;
			if (tokens[currPosition].Type == FilterSyntaxTokenType.FloatingPointLiteral ||
				tokens[currPosition].Type == FilterSyntaxTokenType.IntegerLiteral)
				return true;
			return false;
		}

		/// <summary>
		/// True when a comma is at the current position; MatchesColon does the same for a colon.
		/// </summary>
		private bool MatchesComma(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition > fullLen - 1) return false;
			if (tokens[currPosition].Type == FilterSyntaxTokenType.Comma) return true;
			return false;
		}
		private bool MatchesColon(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition > fullLen - 1) return false;
			if (tokens[currPosition].Type == FilterSyntaxTokenType.Colon) return true;
			return false;
		}

		/// <summary>
		/// Unlike the number and boolean readers, a wrong type here returns an error result. The
		/// stored value is the text after Unescape, and ValueType is always StringLiteral.
		/// </summary>
		private FilterSyntaxParseResult ParseString(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			var tok = tokens[currPosition];
			currPosition++;
			if (tok.Type != FilterSyntaxTokenType.StringLiteral)
				return EmptyError("expected string at: " + currPosition, currPosition);
			// hold on to the unescaped value.
			FilterSyntaxPrimitiveValueExpressionSyntax val = new FilterSyntaxPrimitiveValueExpressionSyntax() { Value = Unescape((string)tok.Value), ValueType = FilterSyntaxTokenType.StringLiteral };
			return new FilterSyntaxParseResult() { Result = val, CurrPosition = currPosition };
		}

		/// <summary>
		/// Accepts date-time, date-time-offset and time literals and keeps the token's own type, so
		/// the three kinds stay distinct in the node.
		/// </summary>
		private FilterSyntaxParseResult ParseDateTime(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			var tok = tokens[currPosition];
			currPosition++;
			if (tok.Type != FilterSyntaxTokenType.DateTimeLiteral &&
				tok.Type != FilterSyntaxTokenType.DateTimeOffsetLiteral &&
				tok.Type != FilterSyntaxTokenType.TimeLiteral)
				return EmptyError("expected datetime literal at: " + currPosition, currPosition);
			FilterSyntaxPrimitiveValueExpressionSyntax val = new FilterSyntaxPrimitiveValueExpressionSyntax() { ValueType = tok.Type };
			val.Value = tok.Value;

			return new FilterSyntaxParseResult() { Result = val, CurrPosition = currPosition };
		}

		// handle escaped values
		private string Unescape(string val)
		{
			// A null value passes through as null.
			if (val == null)
				return null;
			// backSlashPosition is -1 outside an escape and holds the index of the pending
			// backslash inside one; only the character after it is read as the escape code.
			int backSlashPosition = -1;
			StringBuilder sb = new StringBuilder();
			int i = 0;

			// For example, the characters a, \, n give a followed by a newline, and two single
			// quotes give one. A backslash before an unlisted character, such as x, keeps both
			// characters. A backslash before a single quote also keeps both, since quote doubling
			// is only checked outside an escape. A backslash as the last character appends
			// nothing.
			for (i = 0; i < val.Length; i++)
			{
				if (val[i] == '\\' && backSlashPosition == -1)
				{
					backSlashPosition = i;
				}
				else if (val[i] == '\'' && backSlashPosition == -1 &&
						i + 1 < val.Length && val[i + 1] == '\'')
				{
					// Skips the second quote of the pair so it is not copied again.
					sb.Append('\'');
					i++;
				}
				else if (backSlashPosition == -1)
				{
					sb.Append(val[i]);
				}
				else if (val[i] == 'n')
				{
					sb.Append("\n");
					backSlashPosition = -1;
				}
				else if (val[i] == 'r')
				{
					sb.Append("\r");
					backSlashPosition = -1;
				}
				else if (val[i] == 't')
				{
					sb.Append("\t");
					backSlashPosition = -1;
				}
				else if (val[i] == '"')
				{
					sb.Append("\"");
					backSlashPosition = -1;
				}
				else if (val[i] == '\\')
				{
					sb.Append("\\");
					backSlashPosition = -1;

				}
				else
				{
					sb.Append("\\" + val[i]);
					backSlashPosition = -1;
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// True for a StringLiteral token at the current position.
		/// </summary>
		private bool MatchesString(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition > fullLen - 1) return false;
			if (tokens[currPosition].Type == FilterSyntaxTokenType.StringLiteral) return true;
			return false;
		}
		/// <summary>
		/// True for the same three date and time literal types that ParseDateTime accepts.
		/// </summary>
		private bool MatchesDateTime(List<FilterSyntaxToken> tokens, int currPosition, int fullLen)
		{
			if (currPosition > fullLen - 1) return false;
			if (tokens[currPosition].Type == FilterSyntaxTokenType.DateTimeLiteral ||
				tokens[currPosition].Type == FilterSyntaxTokenType.DateTimeOffsetLiteral ||
				tokens[currPosition].Type == FilterSyntaxTokenType.TimeLiteral)
				return true;
			return false;
		}
	}

	/// <summary>
	/// Carries one step's outcome: the node built, the position of the next unread token and the
	/// messages collected. A result with any message counts as failed, and callers return it
	/// without reading Result.
	/// </summary>
	internal class FilterSyntaxParseResult
	{
		public FilterSyntaxParseResult()
		{
			// Creating the list here makes Errors non-null on every new result, which HasErrors
			// and EmptyError's collection initializer rely on.
			this.Errors = new List<string>();
		}
        public bool HasErrors
		{
			get { return this.Errors.Count > 0; }
		}

		/// <summary>
		/// Joins the messages with CRLF; gives an empty string when there are none.
		/// </summary>
		public string AllErrorsString
		{
			get { return string.Join("\r\n", this.Errors); }
		}

		public FilterSyntaxExpressionSyntax Result
		{
			get;
			set;
		}
		/// <summary>
		/// Index of the next unread token; equals the token count once everything has been read.
		/// </summary>
		public int CurrPosition
		{
			get;
			set;
		}
		public List<string> Errors
		{
			get;
			set;
		}
	}
}
