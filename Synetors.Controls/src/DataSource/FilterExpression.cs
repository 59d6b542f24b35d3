using System;
using System.Linq;

namespace Synetors.Controls.DataSource {
    /// <summary>
    /// A base class for wrapper expressions that automatically represent complex property references as prebuilt
    /// expressions that may use multiple functions and/or operands to complete
    /// </summary>
    public abstract class WrapperExpression : FilterExpression {
        /// <summary>
        /// The expression that is being wrapped or used to build the wrapped expression
        /// </summary>
        private FilterExpression _expression;

        /// <summary>
        /// Determines whether the expression is dirty and should be rebuilt
        /// </summary>
        private bool _expressionDirty;

        /// <summary>
        /// Gets the wrapper type for the expression
        /// </summary>
        /// <returns>The wrapper type</returns>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public abstract FilterExpressionWrapperType GetWrapperType();

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        /// <returns>The built expression</returns>
        /// <remarks>
        /// Should return a boolean expression
        /// </remarks>
        protected abstract IFilterExpression Build();

        /// <summary>
        /// Gets the inner expression
        /// </summary>
        /// <remarks>
        /// Used to share inner expressions across different wrapper types for common expressions like 
        /// "This Year/Next Year" that rely on a "Is Year" expression
        /// </remarks>
        public IFilterExpression InnerExpression {
            // Set only by EnsureInnerExpression in this code. It stays null until the first
            // evaluation or visit.
            get; protected set;
        }

        /// <summary>
        /// Gets or sets the expression that the wrapper will construct its result from
        /// </summary>
        /// <remarks>
        /// The type of the expression determines whether it will be used to build the inner expression
        /// or it will wrap the body of the expression
        /// </remarks>
        public FilterExpression Expression {
            get {
                return this._expression;
            }
            set {
                this._expression = value;
                this._expressionDirty = true;
            }
        }

        /// <summary>
        /// Gets or sets the name of the property to surround with the wrapper
        /// </summary>
        /// <remarks>
        /// This will update or set the <see cref="Expression"/> property
        /// </remarks>
        public string PropertyName {
            get {
                // Returns null whenever the wrapped expression is not a plain property reference,
                // for example a function result, even though the wrapper still works.
                if (this._expression == null || !this._expression.IsPropertyReference)
                    return null;
                return ((PropertyReferenceFilterExpression)this._expression).PropertyReference;
            }
            set {
                // Replaces Expression with a new property reference and marks the inner tree
                // dirty.
                this.Expression = FilterExpression.Property(value);
            }
        }

        /// <summary>
        /// Gets whether the expression is a wrapper
        /// </summary>
        public override bool IsWrapper {
            get {
                return true;
            }
        }
        
        /// <summary>
        /// Gets the precedence for the expression
        /// </summary>
        public override int Precedence {
            get {
                // The highest precedence among the expressions shown, so a wrapper is treated as
                // an atomic operand.
                return 99;
            }
        }

        /// <summary>
        /// Gets the expression factory
        /// </summary>
        protected FilterFactory Factory {
            get {
                return FilterFactory.Instance;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WrapperExpression"/>
        /// </summary>
        /// <param name="propertyName">The name of the property to wrap</param>
        public WrapperExpression(string propertyName) {
            // Expression ends up set twice, here and through PropertyName. Both assignments hold
            // the same name and both mark the tree dirty.
            this.Expression = FilterFactory.Instance.Property(propertyName);
            this.PropertyName = propertyName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WrapperExpression"/>
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public WrapperExpression(FilterExpression propExpression) {
            this.Expression = propExpression;
            // Throws if propExpression is null, because IsPropertyReference is read before any
            // check.
            if (this.Expression.IsPropertyReference) {
                // Re-wraps the name in a new property reference, so Expression no longer holds the
                // instance that was passed in.
                this.PropertyName = ((PropertyReferenceFilterExpression)this.Expression).PropertyReference;
            }
        }

        protected override bool ResolveHasBooleanReturn() {
            // Every wrapper is treated as a boolean expression, because Build is expected to
            // return a condition.
            return true;
        }

        public override object EvaluateWithEnvironment(object item, IDataSourceDataProvider dataProvider, IDataSourceSchema schema, IFilterExpressionEnvironment environment) {
            // Evaluation always goes through the built inner tree, never through Expression
            // directly.
            this.EnsureInnerExpression();

            return this.InnerExpression.EvaluateWithEnvironment(item, dataProvider, schema, environment);
        }

        /// <summary>
        /// Ensures that the inner expression is built and accessible
        /// </summary>
        public void EnsureInnerExpression() {
            // The built tree is cached and rebuilt only when Expression is reassigned. Every date
            // wrapper captures "today" inside Build, so a tree built before midnight keeps
            // matching the old day until Expression is set again.
            if (this.InnerExpression == null || this._expressionDirty) {
                // Build runs before the dirty flag is cleared. If Build throws, the flag stays set
                // and the next call retries.
                this.InnerExpression = this.Build();
                this._expressionDirty = false;
            }
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the day is today
    /// </summary>
    public class TodayExpression : WrapperExpression {
        /// <summary>
        /// Initializes a new instance of the <see cref="TodayExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the property name to wrap</param>
        public TodayExpression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TodayExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public TodayExpression(FilterExpression propExpression) : base(propExpression) { }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.Today;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            // A TodayOverride of DateTime.MinValue means "no override", so the local clock's date
            // is used. The override is used exactly as given, with no truncation to midnight; only
            // its Month, Day and Year are read here, so a time part has no effect.
            DateTime today = Factory.TodayOverride != DateTime.MinValue ? Factory.TodayOverride : DateTime.Now.Date;
            var month = FilterFactory.Instance.Literal(today.Month);
            var day = FilterFactory.Instance.Literal(today.Day);
            var year = FilterFactory.Instance.Literal(today.Year);

            // Matching is done on month, day and year parts separately, so any time of day on the
            // matching date passes.
            return this.Expression.Month().IsEqualTo(month).And(this.Expression.Day().IsEqualTo(day)).And(this.Expression.Year().IsEqualTo(year));
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the day is tomorrow
    /// </summary>
    public class TomorrowExpression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="TomorrowExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public TomorrowExpression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="TomorrowExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public TomorrowExpression(FilterExpression propExpression) : base(propExpression) { }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.Tomorrow;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            DateTime today = Factory.TodayOverride != DateTime.MinValue ? Factory.TodayOverride : DateTime.Now.Date;
            // AddDays crosses month and year ends, so on 31 December the three parts match 1
            // January of the next year.
            today = today.AddDays(1);
            var month = FilterFactory.Instance.Literal(today.Month);
            var day = FilterFactory.Instance.Literal(today.Day);
            var year = FilterFactory.Instance.Literal(today.Year);

            return this.Expression.Month().IsEqualTo(month).And(this.Expression.Day().IsEqualTo(day)).And(this.Expression.Year().IsEqualTo(year));
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the day is yesterday
    /// </summary>
    public class YesterdayExpression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="YesterdayExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public YesterdayExpression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="YesterdayExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public YesterdayExpression(FilterExpression propExpression) : base(propExpression) { }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.Yesterday;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            DateTime today = Factory.TodayOverride != DateTime.MinValue ? Factory.TodayOverride : DateTime.Now.Date;
            // On 1 January the three parts match 31 December of the prior year.
            today = today.AddDays(-1);
            var month = FilterFactory.Instance.Literal(today.Month);
            var day = FilterFactory.Instance.Literal(today.Day);
            var year = FilterFactory.Instance.Literal(today.Year);

            return this.Expression.Month().IsEqualTo(month).And(this.Expression.Day().IsEqualTo(day)).And(this.Expression.Year().IsEqualTo(year));
        }
    }

    /// <summary>
    /// Base for the week filters. A week runs Sunday through Saturday and is matched by comparing
    /// year, month and day parts, never whole dates.
    /// </summary>
    public abstract class OffsettableWeekExpression : WrapperExpression {
        public OffsettableWeekExpression(string propertyName) : base(propertyName) { }
        public OffsettableWeekExpression(FilterExpression propExpression) : base(propExpression) { }

        /// <summary>
        /// The offset application to the current week (used for next and last week implementations)
        /// </summary>
        protected int Offset { get; set; }

        /// <summary>
        ///Creates the inner expression
        /// </summary>
        protected override IFilterExpression Build()
        {
            DateTime today = Factory.TodayOverride != DateTime.MinValue ? Factory.TodayOverride : DateTime.Now.Date;
            // An Offset of 7 or -7 moves to the same weekday one week away before the
            // Sunday-to-Saturday bounds are found, so month and year roll over through DateTime.
            today = today.AddDays(Offset);
            // DayOfWeek counts Sunday as 0, so firstDay is the Sunday and lastDay the Saturday of
            // the week containing the offset date. For example, on Wednesday the 10th, firstDay is
            // the 7th and lastDay is the 13th.
            DateTime firstDay = today.AddDays(-(int)today.DayOfWeek);
            DateTime lastDay = today.AddDays(6 - (int)today.DayOfWeek);

            bool split = false;
            DateTime startDatePrevMonth = DateTime.MinValue;
            DateTime endDatePrevMonth = DateTime.MinValue;
            DateTime startDateNextMonth = DateTime.MinValue;
            DateTime endDateNextMonth = DateTime.MinValue;

            // The loop walks back from Saturday looking for a 1st of the month inside the week. If
            // one is found, the week spans two months and is split into two day ranges.
            for (int i = 0; i < 7; i++)
            {
                DateTime dt = lastDay.AddDays(-i);
                if (dt.Day == 1)
                {
                    // When i is 6 the 1st is the Sunday itself, so the whole week lies in one
                    // month and no split is needed.
                    if (i == 6) { break; }
                    split = true;
                    endDatePrevMonth = dt.AddDays(-1);
                    // This gives 6 - i days before the 1st. For example, if Saturday is the 3rd, i
                    // is 2 and the 1st is a Thursday; the previous month covers Sunday to
                    // Wednesday (4 days), and the next month covers the 1st to the 3rd.
                    startDatePrevMonth = endDatePrevMonth.AddDays(-(6 - i - 1));
                    startDateNextMonth = dt;
                    // The next-month range runs from the 1st through Saturday, which is i days
                    // later.
                    endDateNextMonth = dt.AddDays(i);
                    break;
                }
            }

            if (split)
            {
                FilterExpression left = this.Expression.Year().IsEqualTo(Factory.Literal(startDatePrevMonth.Year)).And(this.Expression.Month().IsEqualTo(Factory.Literal(startDatePrevMonth.Month)));
                IFilterExpression leftDay = null;
                // A range of one day collapses to a single equality instead of a
                // greater-than-or-equal / less-than-or-equal pair.
                if (endDatePrevMonth.Day - startDatePrevMonth.Day > 0)
                {
                    leftDay = this.Expression.Day().IsGreaterThanOrEqualTo(Factory.Literal(startDatePrevMonth.Day)).And(this.Expression.Day().IsLessThanOrEqualTo(Factory.Literal(endDatePrevMonth.Day)));
                }
                else
                {
                    leftDay = this.Expression.Day().IsEqualTo(Factory.Literal(startDatePrevMonth.Day));
                }

                FilterExpression leftExpr = left.And(leftDay);

                FilterExpression right = this.Expression.Year().IsEqualTo(Factory.Literal(startDateNextMonth.Year)).And(this.Expression.Month().IsEqualTo(Factory.Literal(startDateNextMonth.Month)));
                IFilterExpression rightDay = null;
                // If Saturday is the 1st, i is 0 and this range holds only that day, so it becomes
                // a single equality.
                if (endDateNextMonth.Day - startDateNextMonth.Day > 0)
                {
                    rightDay = this.Expression.Day().IsGreaterThanOrEqualTo(Factory.Literal(startDateNextMonth.Day)).And(this.Expression.Day().IsLessThanOrEqualTo(Factory.Literal(endDateNextMonth.Day)));
                }
                else
                {
                    rightDay = this.Expression.Day().IsEqualTo(Factory.Literal(startDateNextMonth.Day));
                }

                FilterExpression rightExpr = right.And(rightDay);

                // The two month-bounded ranges are joined with Or, because a date can fall in only
                // one of them.
                return leftExpr.Or(rightExpr);
            }
            else
            {
                // This path runs only when Sunday and Saturday share a month. That month is taken
                // from the offset date, which lies between them, so the day-number bounds are
                // valid for it.
                FilterExpression month = FilterFactory.Instance.Literal(today.Month);
                FilterExpression year = FilterFactory.Instance.Literal(today.Year);
                FilterExpression sundayDayFilter = FilterFactory.Instance.Literal(firstDay.Day);
                FilterExpression saturdayDayFilter = FilterFactory.Instance.Literal(lastDay.Day);

                return this.Expression.Year().IsEqualTo(year).And(this.Expression.Month().IsEqualTo(month)).And(this.Expression.Day().IsGreaterThanOrEqualTo(sundayDayFilter)).And(this.Expression.Day().IsLessThanOrEqualTo(saturdayDayFilter));
            }
        }
        
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the day is in the current calendar week
    /// </summary>
    public class ThisWeekExpression : OffsettableWeekExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="ThisWeekExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public ThisWeekExpression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="ThisWeekExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public ThisWeekExpression(FilterExpression propExpression) : base(propExpression) { }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.ThisWeek;
        }

        
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the day is in the next calendar week
    /// </summary>
    public class NextWeekExpression : OffsettableWeekExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="NextWeekExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public NextWeekExpression(string propertyName) : base(propertyName) {
            this.Offset = 7;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="NextWeekExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public NextWeekExpression(FilterExpression propExpression) : base(propExpression) {
            this.Offset = 7;
        }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.NextWeek;
        }

        
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the day is in the last calendar week
    /// </summary>
    public class LastWeekExpression : OffsettableWeekExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="LastWeekExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public LastWeekExpression(string propertyName) : base(propertyName) {
            this.Offset = -7;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="LastWeekExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public LastWeekExpression(FilterExpression propExpression) : base(propExpression) {
            this.Offset = -7;
        }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.LastWeek;
        }

        
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the day is in the current calendar month
    /// </summary>
    public class ThisMonthExpression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="ThisMonthExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public ThisMonthExpression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="ThisMonthExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public ThisMonthExpression(FilterExpression propExpression) : base(propExpression) { }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.ThisMonth;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            DateTime today = Factory.TodayOverride != DateTime.MinValue ? Factory.TodayOverride : DateTime.Now.Date;
            // Both year and month must match; the month alone would match the same month in every
            // year.
            return this.Expression.Year().IsEqualTo(Factory.Literal(today.Year)).And(this.Expression.Month().IsEqualTo(Factory.Literal(today.Month)));
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the day is in the next calendar month
    /// </summary>
    public class NextMonthExpression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="NextMonthExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public NextMonthExpression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="NextMonthExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public NextMonthExpression(FilterExpression propExpression) : base(propExpression) { }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.NextMonth;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            DateTime today = Factory.TodayOverride != DateTime.MinValue ? Factory.TodayOverride : DateTime.Now.Date;
            // AddMonths rolls the year, so from December this gives January of the next year. Only
            // Year and Month are read, so day clamping (31 January becomes February 28/29) does
            // not matter.
            today = today.AddMonths(1);
            return this.Expression.Year().IsEqualTo(Factory.Literal(today.Year)).And(this.Expression.Month().IsEqualTo(Factory.Literal(today.Month)));
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the day is in the last calendar month
    /// </summary>
    public class LastMonthExpression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="LastMonthExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public LastMonthExpression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="LastMonthExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public LastMonthExpression(FilterExpression propExpression) : base(propExpression) { }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.LastMonth;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            DateTime today = Factory.TodayOverride != DateTime.MinValue ? Factory.TodayOverride : DateTime.Now.Date;
            // From January this gives December of the prior year, and the Year literal follows it.
            today = today.AddMonths(-1);
            return this.Expression.Year().IsEqualTo(Factory.Literal(today.Year)).And(this.Expression.Month().IsEqualTo(Factory.Literal(today.Month)));
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the day is in the current calendar year
    /// </summary>
    public class ThisYearExpression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="ThisYearExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public ThisYearExpression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="ThisYearExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public ThisYearExpression(FilterExpression propExpression) : base(propExpression) { }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.ThisYear;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            DateTime today = Factory.TodayOverride != DateTime.MinValue ? Factory.TodayOverride : DateTime.Now.Date;
            return this.Expression.Year().IsEqualTo(Factory.Literal(today.Year));
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the day is in the next calendar year
    /// </summary>
    public class NextYearExpression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="NextYearExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public NextYearExpression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="NextYearExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public NextYearExpression(FilterExpression propExpression) : base(propExpression) { }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.NextYear;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            DateTime today = Factory.TodayOverride != DateTime.MinValue ? Factory.TodayOverride : DateTime.Now.Date;
            // Only the Year part is read. AddYears on 29 February clamps to 28 February, which
            // leaves the year unchanged.
            today = today.AddYears(1);
            return this.Expression.Year().IsEqualTo(Factory.Literal(today.Year));
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the day is in the last calendar year
    /// </summary>
    public class LastYearExpression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="LastYearExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public LastYearExpression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="LastYearExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public LastYearExpression(FilterExpression propExpression) : base(propExpression) { }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.LastYear;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            DateTime today = Factory.TodayOverride != DateTime.MinValue ? Factory.TodayOverride : DateTime.Now.Date;
            today = today.AddYears(-1);
            return this.Expression.Year().IsEqualTo(Factory.Literal(today.Year));
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the day is in the current year to date
    /// </summary>
    public class YearToDateExpression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="YearToDateExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public YearToDateExpression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="YearToDateExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public YearToDateExpression(FilterExpression propExpression) : base(propExpression) { }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.YearToDate;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            DateTime today = Factory.TodayOverride != DateTime.MinValue ? Factory.TodayOverride : DateTime.Now.Date;
            // The result is Year == Y And ((Month == M And Day <= D) Or Month < M). The Or is
            // nested inside the And argument, so it is grouped under the year test. For example,
            // on 15 May it matches 1 January through 15 May of the same year, inclusive.
            return this.Expression.Year().IsEqualTo(Factory.Literal(today.Year)).And(this.Expression.Month().IsEqualTo(Factory.Literal(today.Month)).And(this.Expression.Day().IsLessThanOrEqualTo(Factory.Literal(today.Day))).Or(this.Expression.Month().IsLessThan(Factory.Literal(today.Month))));
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the day is in the current month to date
    /// </summary>
    public class MonthToDateExpression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="MonthToDateExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public MonthToDateExpression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="MonthToDateExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public MonthToDateExpression(FilterExpression propExpression) : base(propExpression) { }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.MonthToDate;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            DateTime today = Factory.TodayOverride != DateTime.MinValue ? Factory.TodayOverride : DateTime.Now.Date;
            // The result is Year == Y And Month == M And Day <= D. For example, on the 15th it
            // matches days 1 through 15 of the current month, inclusive of today.
            return this.Expression.Year().IsEqualTo(Factory.Literal(today.Year)).And(this.Expression.Month().IsEqualTo(Factory.Literal(today.Month)).And(this.Expression.Day().IsLessThanOrEqualTo(Factory.Literal(today.Day))));
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the day is in the current quarter to date
    /// </summary>
    public class QuarterToDateExpression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="QuarterToDateExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public QuarterToDateExpression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="QuarterToDateExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public QuarterToDateExpression(FilterExpression propExpression) : base(propExpression) { }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.QuarterToDate;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            DateTime today = Factory.TodayOverride != DateTime.MinValue ? Factory.TodayOverride : DateTime.Now.Date;
            // This is the quarter test combined with (Month == M And Day <= D) Or Month < M.
            // Because IsThisQuarter limits the year and the quarter's months, "Month < M" can only
            // reach the earlier months of the same quarter. For example, on 10 May it matches all
            // of April plus 1 to 10 May.
            return this.Expression.IsThisQuarter().And(this.Expression.Month().IsEqualTo(Factory.Literal(today.Month)).And(this.Expression.Day().IsLessThanOrEqualTo(Factory.Literal(today.Day))).Or(this.Expression.Month().IsLessThan(Factory.Literal(today.Month))));
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the day is in the trailing twelve months
    /// </summary>
    public class TrailingTwelveMonthsExpression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="TrailingTwelveMonthsExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public TrailingTwelveMonthsExpression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="TrailingTwelveMonthsExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public TrailingTwelveMonthsExpression(FilterExpression propExpression) : base(propExpression) { }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.TrailingTwelveMonths;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            DateTime today = Factory.TodayOverride != DateTime.MinValue ? Factory.TodayOverride : DateTime.Now.Date;
            // AddMonths clamps the day to the end of the month. For example, 29 February becomes
            // 28 February of the prior year.
            DateTime prevYear = today.AddMonths(-12);
            // Year-to-date Or the tail of the prior year from the same month and day onward. For
            // example, on 15 March 2024 it matches 15 March to 31 December 2023 plus 1 January to
            // 15 March 2024, both ends inclusive.
            return this.Expression.IsYearToDate().Or(this.Expression.Year().IsEqualTo(Factory.Literal(prevYear.Year)).And(this.Expression.Month().IsEqualTo(Factory.Literal(prevYear.Month)).And(this.Expression.Day().IsGreaterThanOrEqualTo(Factory.Literal(prevYear.Day))).Or(this.Expression.Month().IsGreaterThan(Factory.Literal(prevYear.Month)))));
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the date is within the last seven days
    /// </summary>
    public class LastSevenDaysExpression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="LastSevenDaysExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public LastSevenDaysExpression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="LastSevenDaysExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public LastSevenDaysExpression(FilterExpression propExpression) : base(propExpression) { }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.Last7;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            DateTime today = Factory.TodayOverride != DateTime.MinValue ? Factory.TodayOverride : DateTime.Now.Date;
            DateTime lastWeek = today.AddDays(-7);
            // Whole values are compared, not date parts, and both bounds are inclusive, so eight
            // calendar dates, today minus 7 through today, can match. Today's literal carries the
            // time of the date used, midnight unless the override holds a time, so property values
            // later on the current day compare greater than it.
            return Expression.IsLessThanOrEqualTo(Factory.Literal(today)).And(Expression.IsGreaterThanOrEqualTo(Factory.Literal(lastWeek)));
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the date is within the last thirty days
    /// </summary>
    public class LastThirtyDaysExpression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="LastThirtyDaysExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public LastThirtyDaysExpression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="LastThirtyDaysExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public LastThirtyDaysExpression(FilterExpression propExpression) : base(propExpression) { }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.Last30;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            DateTime today = Factory.TodayOverride != DateTime.MinValue ? Factory.TodayOverride : DateTime.Now.Date;
            DateTime day = today.AddDays(-30);
            // Same inclusive whole-value comparison as the seven-day filter, so the span runs from
            // today minus 30 through today.
            return Expression.IsLessThanOrEqualTo(Factory.Literal(today)).And(Expression.IsGreaterThanOrEqualTo(Factory.Literal(day)));
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the date is within the last three hundred sixty five days
    /// </summary>
    public class LastThreeSixtyFiveDaysExpression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="LastThreeSixtyFiveDaysExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public LastThreeSixtyFiveDaysExpression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="LastThreeSixtyFiveDaysExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public LastThreeSixtyFiveDaysExpression(FilterExpression propExpression) : base(propExpression) { }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.Last365;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            DateTime today = Factory.TodayOverride != DateTime.MinValue ? Factory.TodayOverride : DateTime.Now.Date;
            DateTime day = today.AddDays(-365);
            // Same inclusive whole-value comparison, with the lower bound 365 days back regardless
            // of leap years.
            return Expression.IsLessThanOrEqualTo(Factory.Literal(today)).And(Expression.IsGreaterThanOrEqualTo(Factory.Literal(day)));
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the date is within the current quarter
    /// </summary>
    public class ThisQuarterExpression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="ThisQuarterExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public ThisQuarterExpression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="ThisQuarterExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public ThisQuarterExpression(FilterExpression propExpression) : base(propExpression) { }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.ThisQuarter;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            DateTime today = Factory.TodayOverride != DateTime.MinValue ? Factory.TodayOverride : DateTime.Now.Date;
            FilterExpression curYearExpr = this.Expression.Year().IsEqualTo(Factory.Literal(today.Year));

            // Calendar quarters: months 1 to 3 are Q1, 4 to 6 are Q2, 7 to 9 are Q3, and the rest
            // are Q4. The year test is combined so that the same quarter in other years does not
            // match.
            if (today.Month == 1 || today.Month == 2 || today.Month == 3)
            {
                return curYearExpr.And(this.Expression.IsQ1());
            }
            else if (today.Month == 4 || today.Month == 5 || today.Month == 6)
            {
                return curYearExpr.And(this.Expression.IsQ2());
            }
            else if (today.Month == 7 || today.Month == 8 || today.Month == 9)
            {
                return curYearExpr.And(this.Expression.IsQ3());
            }
            else
            {
                return curYearExpr.And(this.Expression.IsQ4());
            }
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the date is within the next quarter
    /// </summary>
    public class NextQuarterExpression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="NextQuarterExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public NextQuarterExpression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="NextQuarterExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public NextQuarterExpression(FilterExpression propExpression) : base(propExpression) { }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.NextQuarter;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            DateTime today = Factory.TodayOverride != DateTime.MinValue ? Factory.TodayOverride : DateTime.Now.Date;
            FilterExpression curYearExpr = this.Expression.Year().IsEqualTo(Factory.Literal(today.Year));

            // The same month grouping as ThisQuarter, shifted forward by one quarter.
            if (today.Month == 1 || today.Month == 2 || today.Month == 3)
            {
                return curYearExpr.And(this.Expression.IsQ2());
            }
            else if (today.Month == 4 || today.Month == 5 || today.Month == 6)
            {
                return curYearExpr.And(this.Expression.IsQ3());
            }
            else if (today.Month == 7 || today.Month == 8 || today.Month == 9)
            {
                return curYearExpr.And(this.Expression.IsQ4());
            }
            else
            {
                // Only from Q4 does the next quarter roll into the next year, so this branch alone
                // uses Year + 1 with Q1.
                return this.Expression.Year().IsEqualTo(Factory.Literal(today.Year + 1)).And(this.Expression.IsQ1());
            }
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the date is within the last quarter
    /// </summary>
    public class LastQuarterExpression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="LastQuarterExpression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public LastQuarterExpression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="LastQuarterExpression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public LastQuarterExpression(FilterExpression propExpression) : base(propExpression) { }

        /// <summary>
        /// Gets the wrapper type of the expression
        /// </summary>
        [System.Runtime.CompilerServices.BlazorSuppressWidgetMember]
        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.LastQuarter;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            DateTime today = Factory.TodayOverride != DateTime.MinValue ? Factory.TodayOverride : DateTime.Now.Date;
            FilterExpression curYearExpr = this.Expression.Year().IsEqualTo(Factory.Literal(today.Year));

            // The year test above is built even when this branch replaces it. Building it has no
            // effect on the result.
            if (today.Month == 1 || today.Month == 2 || today.Month == 3)
            {
                // From Q1 the previous quarter is Q4 of the prior year, so this branch alone uses
                // Year - 1. The other branches reuse the current-year test.
                return this.Expression.Year().IsEqualTo(Factory.Literal(today.Year - 1)).And(this.Expression.IsQ4());
            }
            else if (today.Month == 4 || today.Month == 5 || today.Month == 6)
            {
                return curYearExpr.And(this.Expression.IsQ1());
            }
            else if (today.Month == 7 || today.Month == 8 || today.Month == 9)
            {
                return curYearExpr.And(this.Expression.IsQ2());
            }
            else
            {
                return curYearExpr.And(this.Expression.IsQ3());
            }
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the day is in calendar months 1, 2, or 3
    /// </summary>
    public class Q1Expression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="Q1Expression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public Q1Expression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="Q1Expression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public Q1Expression(FilterExpression propExpression) : base(propExpression) { }

        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.Q1;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            // Has no date dependency, so the cached build never goes stale. It matches these
            // months in every year; callers add a year test where needed.
            return this.Expression.Month().IsEqualTo(Factory.Literal(1)).Or(this.Expression.Month().IsEqualTo(Factory.Literal(2))).Or(this.Expression.Month().IsEqualTo(Factory.Literal(3)));
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the day is in calendar months 4, 5, or 6
    /// </summary>
    public class Q2Expression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="Q2Expression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public Q2Expression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="Q2Expression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public Q2Expression(FilterExpression propExpression) : base(propExpression) { }

        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.Q2;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            return this.Expression.Month().IsEqualTo(Factory.Literal(4)).Or(this.Expression.Month().IsEqualTo(Factory.Literal(5))).Or(this.Expression.Month().IsEqualTo(Factory.Literal(6)));
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the day is in calendar months 7, 8, or 9
    /// </summary>
    public class Q3Expression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="Q3Expression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public Q3Expression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="Q3Expression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public Q3Expression(FilterExpression propExpression) : base(propExpression) { }

        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.Q3;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            return this.Expression.Month().IsEqualTo(Factory.Literal(7)).Or(this.Expression.Month().IsEqualTo(Factory.Literal(8))).Or(this.Expression.Month().IsEqualTo(Factory.Literal(9)));
        }
    }

    /// <summary>
    /// Represents a wrapper around a date property that evaluates to true if the day is in calendar months 10, 11, or 12
    /// </summary>
    public class Q4Expression : WrapperExpression {
        /// <summary>
        /// Initializes as new instance of <see cref="Q4Expression"/> class
        /// </summary>
        /// <param name="propertyName">A string containing the name of the property to wrap</param>
        public Q4Expression(string propertyName) : base(propertyName) { }

        /// <summary>
        /// Initializes a new instance of <see cref="Q4Expression"/> class
        /// </summary>
        /// <param name="propExpression">The expression to wrap</param>
        public Q4Expression(FilterExpression propExpression) : base(propExpression) { }

        public override FilterExpressionWrapperType GetWrapperType() {
            return FilterExpressionWrapperType.Q4;
        }

        /// <summary>
        /// Builds the expression for the wrapper
        /// </summary>
        protected override IFilterExpression Build() {
            return this.Expression.Month().IsEqualTo(Factory.Literal(10)).Or(this.Expression.Month().IsEqualTo(Factory.Literal(11))).Or(this.Expression.Month().IsEqualTo(Factory.Literal(12)));
        }
    }

    /// <summary>
    /// A class that contains a collection of <see cref="IFilterExpression"/> and provides strongly typed
    /// collection-like accessors for CLR consumers
    /// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
    [System.Runtime.CompilerServices.XamWidget]
    [System.Runtime.CompilerServices.UwpWidget]
    [System.Runtime.CompilerServices.WidgetTreatAsCollection("Synetors.Controls.DataSource.IFilterExpression")]
    public class FilterExpressionCollection : Synetors.Collections.SyncableObservableCollection<IFilterExpression> {
        /// <summary>
        /// Initializes a new instance of the <see cref="FilterExpressionCollection"/> class
        /// </summary>
        public FilterExpressionCollection() : base() { }
    }

    /// <summary>
    /// Represents a visitor that can be supplied to a <see cref="FilterExpression"/> for visiting operations, methods, literals, and
    /// property references in the expression tree.  Can be used to calculate things like whether a specific property was used in a 
    /// set of expressions, etc...
    /// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class FilterExpressionVisitor {

        /// <summary>
        /// Visits an expression
        /// </summary>
        public void Visit(IFilterExpression expression) {
            // A null expression throws rather than being skipped. Operation children are
            // null-checked before recursing, but function arguments are not.
            if (expression == null)
                throw new InvalidOperationException("Expected an expression but found none");
            
            // Order matters only if an expression reports more than one kind; the first true flag
            // wins. An expression with none of these flags is silently ignored.
            if (expression.IsOperation)
                VisitOperationExpression((IOperationFilterExpression)expression);
            else if (expression.IsFunction)
                VisitFunctionExpression((IFunctionFilterExpression)expression);
            else if (expression.IsLiteral)
                VisitLiteralExpression((ILiteralFilterExpression)expression);
            else if (expression.IsPropertyReference)
                VisitPropertyReferenceExpression((IPropertyReferenceFilterExpression)expression);
            else if (expression.IsWrapper) {
                WrapperExpression wrapperExpr = (WrapperExpression)expression;
                // Visiting a wrapper forces its inner tree to be built if it is missing or dirty,
                // so visiting can call Build and capture the current date.
                wrapperExpr.EnsureInnerExpression();
                // The wrapper's own Expression is not visited directly. Properties are found only
                // through the built inner tree that references them.
                this.Visit(wrapperExpr.InnerExpression);
            }
        }

        /// <summary>
        /// Visits an operation expression
        /// </summary>
        public virtual void VisitOperationExpression(IOperationFilterExpression expression) {
            // Left is visited before Right, so overrides see operands in source order.
            if (expression.Left != null)
                this.Visit(expression.Left);

            if (expression.Right != null)
                this.Visit(expression.Right);
        }

        /// <summary>
        /// Visits a function expression
        /// </summary>
        public virtual void VisitFunctionExpression(IFunctionFilterExpression expression) {
            // Count is re-read on each pass, and arguments are visited in index order.
            for (int i = 0; i < expression.FunctionArguments.All.Count; i++) {
                this.Visit(expression.FunctionArguments.All[i]);
            }
        }

        /// <summary>
        /// Visits a literal expression
        /// </summary>
        public virtual void VisitLiteralExpression(ILiteralFilterExpression expression) {
        }

        /// <summary>
        /// Visits a property reference expression
        /// </summary>
        public virtual void VisitPropertyReferenceExpression(IPropertyReferenceFilterExpression expression) {
        }
    }

    /// <summary>
    /// Represents an aggregated result of executing DML SQL statements
    /// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
    [System.Runtime.CompilerServices.JsonAPIWidget]
    [System.Runtime.CompilerServices.JsonAPIMarshalByValue]
    public class DataSourceAggregatedResult {

        /// <summary>
        /// Gets a <see cref="DataSourceRecord"/> that has the primary key information for the fields which changed
        /// </summary>
        [System.Runtime.CompilerServices.JsonAPIPrimitiveValue]
        public object Item {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the type of change that occurred in the results
        /// </summary>
        public Synetors.Controls.DataSource.Transactions.TransactionType TransactionType {
            get;
            internal set;
        }

        /// <summary>
        /// When running an UPDATE command, contains all of the keys that were updated as part of the command
        /// </summary>
        public string[] Keys {
            get; internal set;
        }

        /// <summary>
        /// When running an update command, contains all of the updated values in order aligned by their column index in the schema
        /// to the order in <see cref="Keys"/> contains.
        /// </summary>
        [System.Runtime.CompilerServices.JsonAPIPrimitiveValue]
        public object[] Values {
            get; internal set;
        }
    }

    /// <summary>
    /// Contains information that can be used when the DataCommitted event is fired on data sources
    /// </summary>
    [System.Runtime.CompilerServices.DontHide]
    public class DataSourceDataCommittedEventArgs : System.EventArgs {

        /// <summary>
        /// Gets the commit ID (as passed into the BeginCommit method) to match up this data committed event with the request that initiated it
        /// </summary>
        public int CommitID {
            get; private set;
        }

        /// <summary>
        /// Gets the array of changes that occurred.  Could have more elements in the array than data commit requests occurred if their were commands along the way that requested
        /// data be aggregated together.
        /// </summary>
        public DataSourceAggregatedResult[] Changes {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="DataSourceDataCommittedEventArgs"/> class
        /// </summary>
        public DataSourceDataCommittedEventArgs(int commitID, DataSourceAggregatedResult[] changes) {
            // The changes array is stored as passed. CommitID matches the value given when the
            // commit was started.
            this.CommitID = commitID;
            this.Changes = changes;
        }
    }

    /// <summary>
    /// A <see cref="FilterExpressionVisitor"/> that can be used to determine whether any of the expressions
    /// reference a specified property name
    /// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class ContainsPropertyDataSourceFilterExpressionVisitor : FilterExpressionVisitor {
        /// <summary>
        /// Fixed at construction. To look for a different property, create a new visitor.
        /// </summary>
        private string _targetProperty;
        private bool _contains;

        /// <summary>
        /// Initializes a new instance of <see cref="ContainsPropertyDataSourceFilterExpressionVisitor"/>
        /// </summary>
        /// <param name="targetProperty">The property to look for</param>
        public ContainsPropertyDataSourceFilterExpressionVisitor(string targetProperty) {
            this._targetProperty = targetProperty;
        }

        /// <summary>
        /// Gets whether or not the property reference was identified in the filter expression
        /// </summary>
        public bool Contains {
            get {
                return _contains;
            }
        }

        /// <summary>
        /// Visits the property reference expression
        /// </summary>
        /// <param name="expression">The expression to inspect</param>
        public override void VisitPropertyReferenceExpression(IPropertyReferenceFilterExpression expression) {
            // This uses the C# string == operator, an ordinal, case-sensitive comparison. A null
            // target matches only a null reference name.
            if (expression.IsPropertyReference && expression.PropertyReference == this._targetProperty) {
                // The flag is never reset. Reusing one visitor across several Visit calls reports
                // whether any of them contained the property.
                this._contains = true;
            }
        }
    } 
}
