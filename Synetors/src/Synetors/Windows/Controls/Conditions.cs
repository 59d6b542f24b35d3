using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Synetors.Windows.Controls
{
	public enum LogicalOperator { And, Or }

	public enum ComparisonOperator
	{
		Equals, NotEquals, LessThan, LessThanOrEqualsTo, GreaterThan, GreaterThanOrEqualsTo, Like, NotLike,
		Match, DoesNotMatch, StartsWith, DoesNotStartWith, EndsWith, DoesNotEndWith, Contains, DoesNotContain, In, NotIn
	}

	/// <summary>
	/// A test of one value, such as a filter on a field or on a property item.
	/// </summary>
	public interface ICondition
	{
		bool IsMatch(object value, ConditionEvaluationContext context);
	}

	/// <summary>
	/// One of the values a condition is evaluated among.
	/// </summary>
	public class ValueEntry
	{
	}

	/// <summary>
	/// Tells a condition how to compare: as which type and whether letter case counts.
	/// </summary>
	public abstract class ConditionEvaluationContext
	{
		public abstract IEnumerable<ValueEntry> AllValues { get; }

		public abstract ValueEntry CurrentValue { get; }

		public abstract bool IgnoreCase { get; }

		public abstract Type PreferredComparisonDataType { get; }
	}

	/// <summary>
	/// Conditions joined by one logical operator; a condition may itself be a group. An empty And
	/// group matches, an empty Or group does not.
	/// </summary>
	public class ConditionGroup : ObservableCollection<ICondition>, ICondition
	{
		public LogicalOperator LogicalOperator { get; set; }

		public virtual bool IsMatch(object value, ConditionEvaluationContext context)
		{
			bool isOr = this.LogicalOperator == LogicalOperator.Or;
			foreach (ICondition condition in this)
			{
				if (condition.IsMatch(value, context) == isOr)
					return isOr;
			}

			return !isOr;
		}
	}

	/// <summary>
	/// Compares the value with <see cref="Value"/> by <see cref="Operator"/>.
	/// </summary>
	public class ComparisonCondition : ICondition
	{
		public ComparisonCondition()
		{
		}

		public ComparisonCondition(ComparisonOperator comparisonOperator, object value)
			: this(comparisonOperator, value, null)
		{
		}

		public ComparisonCondition(ComparisonOperator comparisonOperator, object value, string displayText)
		{
			this.Operator = comparisonOperator;
			this.Value = value;
			this.DisplayText = displayText;
		}

		public ComparisonOperator Operator { get; set; }

		public object Value { get; set; }

		public string DisplayText { get; set; }

		public virtual bool IsMatch(object value, ConditionEvaluationContext context)
		{
			bool ignoreCase = context != null && context.IgnoreCase;
			string text = Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
			string operand = Convert.ToString(this.Value, CultureInfo.CurrentCulture) ?? string.Empty;
			StringComparison comparison = ignoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture;
			RegexOptions options = ignoreCase ? RegexOptions.IgnoreCase | RegexOptions.CultureInvariant : RegexOptions.None;

			switch (this.Operator)
			{
				case ComparisonOperator.Equals: return Compare(value, this.Value, context) == 0;
				case ComparisonOperator.NotEquals: return Compare(value, this.Value, context) != 0;
				case ComparisonOperator.LessThan: return Compare(value, this.Value, context) < 0;
				case ComparisonOperator.LessThanOrEqualsTo: return Compare(value, this.Value, context) <= 0;
				case ComparisonOperator.GreaterThan: return Compare(value, this.Value, context) > 0;
				case ComparisonOperator.GreaterThanOrEqualsTo: return Compare(value, this.Value, context) >= 0;
				case ComparisonOperator.StartsWith: return text.StartsWith(operand, comparison);
				case ComparisonOperator.DoesNotStartWith: return !text.StartsWith(operand, comparison);
				case ComparisonOperator.EndsWith: return text.EndsWith(operand, comparison);
				case ComparisonOperator.DoesNotEndWith: return !text.EndsWith(operand, comparison);
				case ComparisonOperator.Contains: return text.IndexOf(operand, comparison) >= 0;
				case ComparisonOperator.DoesNotContain: return text.IndexOf(operand, comparison) < 0;
				case ComparisonOperator.Match: return Regex.IsMatch(text, operand, options);
				case ComparisonOperator.DoesNotMatch: return !Regex.IsMatch(text, operand, options);
				case ComparisonOperator.Like: return IsLike(text, operand, options);
				case ComparisonOperator.NotLike: return !IsLike(text, operand, options);
				case ComparisonOperator.In: return IsIn(value, context);
				case ComparisonOperator.NotIn: return !IsIn(value, context);
			}

			return false;
		}

		/// <summary>
		/// A Like pattern: '*' stands for any run of characters, '?' for one character.
		/// </summary>
		private static bool IsLike(string text, string pattern, RegexOptions options)
		{
			string regex = "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
			return Regex.IsMatch(text, regex, options | RegexOptions.Singleline);
		}

		private bool IsIn(object value, ConditionEvaluationContext context)
		{
			IEnumerable values = this.Value as IEnumerable;
			if (values == null || this.Value is string)
				return Compare(value, this.Value, context) == 0;

			foreach (object item in values)
			{
				if (Compare(value, item, context) == 0)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Compares as text when the context prefers strings or the values cannot be compared as
		/// they are; otherwise the operand is converted to the value's type. Null sorts first.
		/// </summary>
		private static int Compare(object value, object operand, ConditionEvaluationContext context)
		{
			if (value == null || operand == null)
				return (value == null ? 0 : 1) - (operand == null ? 0 : 1);

			bool ignoreCase = context != null && context.IgnoreCase;
			if ((context == null || context.PreferredComparisonDataType != typeof(string)) && value is IComparable)
			{
				try
				{
					object converted = operand.GetType() == value.GetType() ? operand : Convert.ChangeType(operand, value.GetType(), CultureInfo.CurrentCulture);
					return ((IComparable)value).CompareTo(converted);
				}
				catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException || e is ArgumentException)
				{
				}
			}

			return string.Compare(Convert.ToString(value, CultureInfo.CurrentCulture), Convert.ToString(operand, CultureInfo.CurrentCulture), ignoreCase, CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// The negation of its source condition.
	/// </summary>
	public class ComplementCondition : ICondition
	{
		public ComplementCondition()
		{
		}

		public ComplementCondition(ICondition sourceCondition)
		{
			this.SourceCondition = sourceCondition;
		}

		public ICondition SourceCondition { get; set; }

		public virtual bool IsMatch(object value, ConditionEvaluationContext context)
		{
			return this.SourceCondition != null && !this.SourceCondition.IsMatch(value, context);
		}
	}
}
