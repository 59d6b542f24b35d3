/*
 * Converts a parsed filter syntax tree into the filter expression model. A caller runs Visit on
 * the root and then calls GetResult to collect the finished tree. Operators and function names are
 * translated through switch tables. Tokens with no mapping add a message to an error list exposed
 * by HasErrors and Errors, and a placeholder value keeps the conversion going. Method calls whose
 * name is a date-range token are intercepted before ordinary function handling and become
 * predicates built on their first argument.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Text;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Turns a parsed filter syntax tree into filter expressions by a post-order walk: each visit
	/// pushes exactly one expression, and parents pop their children's results.
	/// </summary>
	internal class FilterExpressionConversionVisitor : FilterSyntaxVisitor
	{
		IFilterExpression _result;
		/// <summary>
		/// Shared work area for the whole walk. A parent pops each child's item right after
		/// visiting it, so no child's item stays past its parent's visit, and one complete walk of
		/// a root leaves exactly one more expression than before.
		/// </summary>
		Stack<IFilterExpression > _conversionStack = new Stack<IFilterExpression >();
		StringBuilder _sb = new StringBuilder();

		public FilterExpressionConversionVisitor()
		{
			// Created once per instance and never cleared here, so messages from earlier walks on
			// the same instance remain visible through HasErrors and Errors.
			ErrorsInternal = new List<string>();
		}

		/// <summary>
		/// Pops the single expression left by a complete walk; calling it twice or before a walk
		/// throws on the empty stack.
		/// </summary>
		public IFilterExpression GetResult()
		{
			// If several roots were visited without calling this in between, the most recent
			// result comes back and the earlier ones stay underneath.
			return _conversionStack.Pop();
		}

		private List<string> ErrorsInternal
		{
			get;
			set;
		}

		public bool HasErrors
		{
			get
			{
				return ErrorsInternal.Count != 0;
			}
		}
		
		public string[] Errors 
		{
			get
			{
				// ToArray returns a new array, so callers get a snapshot that later LogError calls
				// do not change and that cannot alter the list.
				return ErrorsInternal.ToArray();
			}
		}

		/// <summary>
		/// Left is visited and popped before Right, so each operand is taken off the stack in the
		/// order it was pushed.
		/// </summary>
		public override void VisitBinaryOperatorExpression (FilterSyntaxBinaryOperatorExpressionSyntax node)
		{
			this.Visit(node.Left);
			// Popping right after each visit keeps the two operands apart. For Price compared with
			// 5 by GtToken, the left pop yields the property reference Price and the right pop
			// yields the literal 5, giving an operation with operator GreaterThan.
			var left = _conversionStack.Pop();

			this.Visit(node.Right);
			var right = _conversionStack.Pop();

			var opExpression = new OperationFilterExpression();
			// An unmapped token still yields a pushed node with operator None, so the stack stays
			// balanced and the problem shows only through the error list.
			opExpression.Operator = this.ConvertOperator(node.Operation);
			opExpression.Left = left;
			opExpression.Right = right;
			_conversionStack.Push(opExpression);
		}


		private void LogError(string message)
		{
			// Messages are appended in the order the walk meets them, and duplicates are kept.
			this.ErrorsInternal.Add(message);
		}
		/// <summary>
		/// Unknown tokens are logged and mapped to None; the caller checks HasErrors rather than
		/// relying on this value.
		/// </summary>
		private FilterExpressionOperatorType ConvertOperator(FilterSyntaxTokenType operation)
		{
			// Comparison, arithmetic and logical tokens map one to one, and each case returns, so
			// reaching the code after the switch means the token had no mapping.
			switch(operation){
				case FilterSyntaxTokenType.EqToken:
					return FilterExpressionOperatorType.Equal;
				case FilterSyntaxTokenType.NeToken:
					return FilterExpressionOperatorType.NotEqual;
				case FilterSyntaxTokenType.LtToken:
					return FilterExpressionOperatorType.LessThan;
				case FilterSyntaxTokenType.LeToken:
					return FilterExpressionOperatorType.LessThanOrEqual;
				case FilterSyntaxTokenType.GtToken:
					return FilterExpressionOperatorType.GreaterThan;
				case FilterSyntaxTokenType.GeToken:
					return FilterExpressionOperatorType.GreaterThanOrEqual;
				case FilterSyntaxTokenType.AddToken:
					return FilterExpressionOperatorType.Add;
				case FilterSyntaxTokenType.SubToken:
					return FilterExpressionOperatorType.Subtract;
				case FilterSyntaxTokenType.MulToken:
					return FilterExpressionOperatorType.Multiply;
				case FilterSyntaxTokenType.DivToken:
					return FilterExpressionOperatorType.Divide;
				case FilterSyntaxTokenType.ModToken:
					return FilterExpressionOperatorType.Modulo;
				case FilterSyntaxTokenType.NotToken:
					return FilterExpressionOperatorType.Not;
				case FilterSyntaxTokenType.AndToken:
					return FilterExpressionOperatorType.And;
				case FilterSyntaxTokenType.OrToken:
					return FilterExpressionOperatorType.Or;
			}

			// The enum member's name goes into the message so the unmapped token can be identified
			// in Errors.
			var opString = operation.ToString();
			LogError("unexpected operator: " + opString);
			return FilterExpressionOperatorType.None;
		}

		public override void VisitIdentifierExpression(Synetors.FilterSyntaxIdentifierExpressionSyntax node)
		{
			var propertyReference = new PropertyReferenceFilterExpression();
			// The identifier's value is stored as text with no lookup, so an unknown property name
			// passes through without an error.
			propertyReference.PropertyReference = node.Value.ToString();

			this._conversionStack.Push(propertyReference);
		}
		/// <summary>
		/// A member access is flattened to a dotted path, e.g. Member "Order" and SubMember "Date"
		/// give "Order.Date". Both parts must convert to property references or the cast throws.
		/// </summary>
		public override void VisitMemberExpression(Synetors.FilterSyntaxMemberExpressionSyntax node)
		{
			this.Visit(node.Member);
			var memberRef = (PropertyReferenceFilterExpression)this._conversionStack.Pop();
			if(node.SubMember != null){
				this.Visit(node.SubMember);
				var memberRef2 = (PropertyReferenceFilterExpression)this._conversionStack.Pop();
				// If SubMember is itself a member access, its already joined path is appended, so
				// a longer chain flattens fully. For example, Member "a" and SubMember "b.c" give
				// "a.b.c".
				memberRef.PropertyReference = memberRef.PropertyReference + "." + memberRef2.PropertyReference;
			}

			// The member's own reference object is updated and pushed back instead of a new one,
			// so the whole access leaves exactly one item.
			this._conversionStack.Push(memberRef);
		}

		
		/// <summary>
		/// Assumes the argument exists; an empty or too short argument array throws.
		/// </summary>
		private FilterExpression GetArgumentFromSyntax(int index, FilterSyntaxExpressionSyntax[] arguments) {
			this.Visit(arguments[index]);
			// The cast to the concrete FilterExpression class gives access to the date-range
			// predicate methods that CheckCustomFunctionTokens calls. An item that only implements
			// IFilterExpression fails this cast.
			return (FilterExpression)_conversionStack.Pop();
		}

		/// <summary>
		/// Date-range functions such as today(x) become predicates on their first argument instead
		/// of a function expression. Returns true only if it pushed a result, so the caller must
		/// not push another.
		/// </summary>
		private bool CheckCustomFunctionTokens(FilterSyntaxExpressionSyntax method, FilterSyntaxExpressionSyntax[] arguments)
		{
			// A method that is not a plain identifier is never treated as a date-range function
			// and goes on to the ordinary path.
			if(method is FilterSyntaxIdentifierExpressionSyntax) 
			{
				var methodID = (FilterSyntaxIdentifierExpressionSyntax)method;

				// Only argument 0 is visited. Any further arguments are never converted and leave
				// nothing on the stack.
				switch(methodID.Token)
				{
					case FilterSyntaxTokenType.TodayToken:                      
						// For example, today(OrderDate) visits OrderDate, pops its property
						// reference and pushes what IsToday builds on it.
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsToday());
						return true;
					case FilterSyntaxTokenType.TomorrowToken:                   
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsTomorrow());
						return true;
					case FilterSyntaxTokenType.YesterdayToken:                  
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsYesterday());
						return true;		
					case FilterSyntaxTokenType.ThisWeekToken:                   
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsThisWeek());
						return true;
					case FilterSyntaxTokenType.NextWeekToken:                   
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsNextWeek());
						return true;
					case FilterSyntaxTokenType.LastWeekToken:                   
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsLastWeek());
						return true;
					case FilterSyntaxTokenType.ThisMonthToken:                  
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsThisMonth());
						return true;
					case FilterSyntaxTokenType.NextMonthToken:                  
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsNextMonth());
						return true;
					case FilterSyntaxTokenType.LastMonthToken:                  
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsLastMonth());
						return true;
					case FilterSyntaxTokenType.ThisYearToken:                   
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsThisYear());
						return true;
					case FilterSyntaxTokenType.NextYearToken:                   
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsNextYear());
						return true;
					case FilterSyntaxTokenType.LastYearToken:                   
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsLastYear());
						return true;
					case FilterSyntaxTokenType.ThisQuarterToken:                
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsThisQuarter());
						return true;
					case FilterSyntaxTokenType.NextQuarterToken:                
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsNextQuarter());
						return true;
					case FilterSyntaxTokenType.LastQuarterToken:                
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsLastQuarter());
						return true;
					case FilterSyntaxTokenType.Q1Token:                         
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsQ1());
						return true;
					case FilterSyntaxTokenType.Q2Token:                         
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsQ2());
						return true;
					case FilterSyntaxTokenType.Q3Token:                         
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsQ3());
						return true;
					case FilterSyntaxTokenType.Q4Token:                         
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsQ4());
						return true;
					case FilterSyntaxTokenType.QuarterToDateToken:              
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsQuarterToDate());
						return true;
					case FilterSyntaxTokenType.YearToDateToken:                 
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsYearToDate());
						return true;
					case FilterSyntaxTokenType.TrailingTwelveMonthsToken:       
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsTrailingTwelveMonths());
						return true;
					case FilterSyntaxTokenType.MonthToDateToken:                
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsMonthToDate());
						return true;
					case FilterSyntaxTokenType.Last7Token:                      
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsLast7Days());
						return true;
					case FilterSyntaxTokenType.Last30Token:                     
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsLast30Days());
						return true;
					case FilterSyntaxTokenType.Last365Token:                    
						_conversionStack.Push(this.GetArgumentFromSyntax(0, arguments).IsLast365Days());
						return true;
				}
			}
			// Nothing has been pushed on this path, which is what lets the caller build a function
			// expression instead.
			return false;		
		}
		

		/// <summary>
		/// Arguments are converted in source order, so FunctionArguments keeps the order written in
		/// the filter text.
		/// </summary>
		public override void VisitMethodCallExpression(Synetors.FilterSyntaxMethodCallExpressionSyntax node)
		{
			if(!CheckCustomFunctionTokens(node.Method, node.Arguments))
			{
				// The function type is resolved before any argument is visited, so an
				// unsupported-function error is logged ahead of any errors from the arguments.
				var fxn = this.GetFunctionType(node.Method);
				// The expression starts with an empty argument array. The converted arguments are
				// appended afterwards through FunctionArguments.
				var args = new IFilterExpression[0];
				FunctionFilterExpression expr = new FunctionFilterExpression(fxn, args);
				expr.FunctionType = fxn;
				// A null argument list produces a function with no arguments rather than an error.
				if(node.Arguments != null)
				{
					foreach(var arg in node.Arguments)
					{
						this.Visit(arg);
						// Each argument's result is taken off the stack right away, leaving only
						// this call's expression to push.
						var popped = this._conversionStack.Pop();
						expr.FunctionArguments.Add(popped);
					}
				}
				
				this._conversionStack.Push(expr);
			}
		}

		

		/// <summary>
		/// Unsupported tokens log an error and return ToLower only so a value is returned; the
		/// helper discards the result whenever errors were logged.
		/// </summary>
		private FilterExpressionFunctionType GetFunctionType(FilterSyntaxExpressionSyntax method)
		{
			// Any other kind of method syntax skips the switch and logs the generic message below.
			if(method is FilterSyntaxIdentifierExpressionSyntax) {
				FilterSyntaxIdentifierExpressionSyntax mid = (FilterSyntaxIdentifierExpressionSyntax)method;

				switch( mid.Token )
				{
					// This case logs its token name and returns ToLower. The same pattern repeats
					// for Days, Hours, Minutes, Seconds, FractionalSeconds, TotalOffsetMinutes,
					// MinDateTime and MaxDateTime, while the singular Hour, Minute and Second
					// tokens map to real types.
					case FilterSyntaxTokenType.SubStringOfToken:                
						LogError("unsupported function: " + mid.Token);
						return FilterExpressionFunctionType.ToLower;
						
					case FilterSyntaxTokenType.StartsWithToken:                 
						return FilterExpressionFunctionType.StartsWith;	
						
					case FilterSyntaxTokenType.EndsWithToken:                   
						return FilterExpressionFunctionType.EndsWith;
						
					case FilterSyntaxTokenType.ReplaceToken:                    
						return FilterExpressionFunctionType.Replace;
						
					case FilterSyntaxTokenType.LengthToken:                     
						return FilterExpressionFunctionType.Length;
						
					case FilterSyntaxTokenType.IndexOfToken:                    
						return FilterExpressionFunctionType.IndexOf;
						
					case FilterSyntaxTokenType.SubstringToken:                  
						return FilterExpressionFunctionType.Substring;
						
					case FilterSyntaxTokenType.ContainsToken:                   
						return FilterExpressionFunctionType.Contains;
						
					case FilterSyntaxTokenType.ToLowerToken:                    
						return FilterExpressionFunctionType.ToLower;
						
					case FilterSyntaxTokenType.ToUpperToken:                    
						return FilterExpressionFunctionType.ToUpper;
						
					case FilterSyntaxTokenType.TrimToken:                       
						return FilterExpressionFunctionType.Trim;
						
					case FilterSyntaxTokenType.ConcatToken:                     
						return FilterExpressionFunctionType.Concat;
						
					case FilterSyntaxTokenType.YearToken:                       
						return FilterExpressionFunctionType.Year;
						
					case FilterSyntaxTokenType.MonthToken:                      
						return FilterExpressionFunctionType.Month;
						
					case FilterSyntaxTokenType.DayToken:                        
						return FilterExpressionFunctionType.Day;
						
					case FilterSyntaxTokenType.DaysToken:                       
						LogError("unsupported function: " + mid.Token);
						return FilterExpressionFunctionType.ToLower;
						
					case FilterSyntaxTokenType.HourToken:                       
						return FilterExpressionFunctionType.Hour;
						
					case FilterSyntaxTokenType.HoursToken:                      
						LogError("unsupported function: " + mid.Token);
						return FilterExpressionFunctionType.ToLower;
						
					case FilterSyntaxTokenType.MinuteToken:                     
						return FilterExpressionFunctionType.Minute;
						
					case FilterSyntaxTokenType.MinutesToken:                    
						LogError("unsupported function: " + mid.Token);
						return FilterExpressionFunctionType.ToLower;

					case FilterSyntaxTokenType.SecondToken:                     
						return FilterExpressionFunctionType.Second;
						
					case FilterSyntaxTokenType.SecondsToken:                    
						LogError("unsupported function: " + mid.Token);
						return FilterExpressionFunctionType.ToLower;
						
					case FilterSyntaxTokenType.DateToken:                       
						return FilterExpressionFunctionType.Date;
						
					case FilterSyntaxTokenType.TimeToken:                       
						return FilterExpressionFunctionType.Time;
					
					case FilterSyntaxTokenType.RoundToken:                      
						return FilterExpressionFunctionType.Round;
						
					case FilterSyntaxTokenType.FloorToken:                      
						return FilterExpressionFunctionType.Floor;
						
					case FilterSyntaxTokenType.CeilingToken:                    
						return FilterExpressionFunctionType.Ceiling;

					case FilterSyntaxTokenType.EnvToken:                     
						return FilterExpressionFunctionType.Env;

					case FilterSyntaxTokenType.FractionalSecondsToken:                     
						LogError("unsupported function: " + mid.Token);
						return FilterExpressionFunctionType.ToLower;

					case FilterSyntaxTokenType.TotalOffsetMinutesToken:                     
						LogError("unsupported function: " + mid.Token);
						return FilterExpressionFunctionType.ToLower;

					case FilterSyntaxTokenType.MinDateTimeToken:                     
						LogError("unsupported function: " + mid.Token);
						return FilterExpressionFunctionType.ToLower;

					case FilterSyntaxTokenType.MaxDateTimeToken:                     
						LogError("unsupported function: " + mid.Token);
						return FilterExpressionFunctionType.ToLower;

					case FilterSyntaxTokenType.NowToken:                     
						return FilterExpressionFunctionType.Now;

					case FilterSyntaxTokenType.CastToken:                     
						return FilterExpressionFunctionType.Cast;
				}
			}
			// Identifier tokens missing from the switch also land here. Unlike the messages above,
			// this one does not name the token.
			LogError("unsupported function type");
			return FilterExpressionFunctionType.ToLower;
		}
		

		public override void VisitNullExpression(Synetors.FilterSyntaxNullExpressionSyntax node)
		{
			// A null literal becomes a literal expression whose value is null, so it fills one
			// stack slot like any other operand.
			var literalExpr = new LiteralFilterExpression { LiteralValue = null };

			this._conversionStack.Push(literalExpr);
		}
		/// <summary>
		/// Parentheses are kept as a Grouping node with only Left set, so the original grouping
		/// survives in the tree.
		/// </summary>
		public override void VisitParenthesisExpression(Synetors.FilterSyntaxParenthesisExpressionSyntax node)
		{
			// The Grouping node is built before its content is visited. That order does not
			// matter, because the inner result is popped and attached before anything is pushed.
			var parenExpr = new OperationFilterExpression() { Operator = FilterExpressionOperatorType.Grouping };
			this.Visit(node.Expression);
			var innerExpr = this._conversionStack.Pop();
			parenExpr.Left = innerExpr;
			this._conversionStack.Push(parenExpr);
		}

		public override void VisitPrimitiveValueExpression(Synetors.FilterSyntaxPrimitiveValueExpressionSyntax node)
		{
			// Every branch stores node.Value unchanged, and the value type only decides whether an
			// error is logged. No conversion or parsing of the literal happens here.
			FilterSyntaxTokenType type = node.ValueType;

			switch( type )
			{
				case FilterSyntaxTokenType.DateTimeLiteral:                 
				case FilterSyntaxTokenType.DateTimeOffsetLiteral:           
				case FilterSyntaxTokenType.TimeLiteral:                  
					{
						var literalExpr = new LiteralFilterExpression { LiteralValue = node.Value };

						this._conversionStack.Push(literalExpr);
						
						break;
					}
				case FilterSyntaxTokenType.IntegerLiteral:                    
					{
						var literalExpr = new LiteralFilterExpression { LiteralValue = node.Value };

						this._conversionStack.Push(literalExpr);
						
						break;
					}
				case FilterSyntaxTokenType.FloatingPointLiteral:            
					{
						var literalExpr = new LiteralFilterExpression { LiteralValue = node.Value };

						this._conversionStack.Push(literalExpr);
						
						break;
					}
				case FilterSyntaxTokenType.StringLiteral:                   
					{
						var literalExpr = new LiteralFilterExpression { LiteralValue = node.Value };

						this._conversionStack.Push(literalExpr);
						
						break;
					}
				case FilterSyntaxTokenType.TrueToken:                   
				case FilterSyntaxTokenType.FalseToken:                    
					{
						var literalExpr = new LiteralFilterExpression { LiteralValue = node.Value };

						this._conversionStack.Push(literalExpr);
						
						break;
					}
				// Other literal types are logged and still push one literal, so the parent pops its
				// own item.
				default:
					{
						LogError("unsupported literal type: " + type);
						var literalExpr = new LiteralFilterExpression { LiteralValue = node.Value };

						this._conversionStack.Push(literalExpr);

						break;
					}
			}
		}

		/// <summary>
		/// Unary operators such as not reuse the binary node with only Left set.
		/// </summary>
		public override void VisitUnaryOperatorExpression(Synetors.FilterSyntaxUnaryOperatorExpressionSyntax node)
		{
			this.Visit(node.Expression);
			// For not applied to IsActive, this pops the property reference IsActive and pushes an
			// operation with operator Not and that reference as Left. Right is never set.
			var innerExpr = this._conversionStack.Pop();

			var opExpression = new OperationFilterExpression();
			// This is the same table used for binary nodes, so a unary token outside it logs an
			// error and gives operator None.
			opExpression.Operator = this.ConvertOperator(node.Op);
			opExpression.Left = innerExpr;
			_conversionStack.Push(opExpression);
		}

		
	}

}
