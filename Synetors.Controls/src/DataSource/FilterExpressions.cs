namespace Synetors.Controls.DataSource
{
    using Synetors.Controls.DataSource.Implementation;
    using System.Runtime.CompilerServices;


	/// <summary>
	/// A term of a filter that can be evaluated to determined whether a particular item passes the filter or not.
	/// </summary>
	/// <remarks>
	/// <p class="body">Every filter expression has an evaluation method, which returns <i>true</i> if a given item passes the filter, and <i>false</i> otherwise.</p>
	/// </remarks>
	/// <seealso cref="OperationFilterExpression"/>
	/// <seealso cref="PropertyReferenceFilterExpression"/>
	/// <seealso cref="FunctionFilterExpression"/>
	/// <seealso cref="NullFilterExpression"/>
	/// <seealso cref="LiteralFilterExpression"/>
	/// <seealso cref="WrapperFilterExpression"/>
	/// <seealso cref="FilterExpression"/>
	/// <seealso cref="FilterExpressionCollection"/>
	/// <seealso cref="FilterExpressionOperatorType"/>
	/// <seealso cref="FilterExpressionFunctionType"/>
	/// <seealso cref="FilterExpressionParameters"/>
	[JsonAPIRedirect("Synetors.Controls.DataSource.FilterExpression")]
	[DontHide]
	public interface IFilterExpression
	{
		/// <summary>
		/// Retrieves the filter evaluation operator precedence (where higher means sooner).
		/// </summary>
		int Precedence
		{
			// Higher values are evaluated sooner, so an operation with higher precedence binds
			// tighter than its neighbours when the expression is built.
			get;
		}

		/// <summary>
		/// The data provider calls this to evaluate the filter.  
		/// </summary>
		/// <param name="item">An item, matching the schema, on which to evaluate the filter expression.</param>
		/// <param name="dataProvider">Also, a custom data provider may be needed if a function filter is used within the expression.</param>
		/// <param name="schema">The schema of the item; this is needed for figuring out primitive value types within the evaluation.</param>
		/// <returns>
		/// <i>true</i> if the given item passes the filter, meaning it should be considered part of the filter result set; <i>false</i> otherwise.
		/// </returns>
		bool Match(object item, IDataSourceDataProvider dataProvider, IDataSourceSchema schema);

		/// <summary>
		/// The data provider calls this to evaluate the filter.
		/// </summary>
		/// <param name="item">An item, matching the schema, on which to evaluate the filter expression.</param>
		/// <param name="dataProvider">Also, a custom data provider may be needed if a function filter is used within the expression.</param>
		/// <param name="schema">The schema of the item; this is needed for figuring out primitive value types within the evaluation.</param>
		/// <param name="environment">The expression environment which may be needed by some functions to provide custom context.</param>
		/// <remarks>
		/// This allows the caller to pass a custom environment context to the filter expressions evaluated to this call.
		/// </remarks>
		/// <returns>
		/// <i>true</i> if the given item passes the filter, meaning it should be considered part of the filter result set; <i>false</i> otherwise.
		/// </returns>
		bool MatchWithEnvironment(object item, IDataSourceDataProvider dataProvider, IDataSourceSchema schema, IFilterExpressionEnvironment environment);

		/// <summary>
		/// The data provider calls this to evaluate a sub-expression.
		/// </summary>
		/// <param name="item">An item, matching the schema, on which to evaluate the sub-expression.</param>
		/// <param name="dataProvider">Also, a custom data provider may be needed if a function filter is used within the expression.</param>
		/// <param name="schema">The schema of the item; this is needed for figuring out primitive value types within the evaluation.</param>
		/// <remarks>
		/// The result is the value of the sub-expression.  For example, the literal value
		/// itself, or the value of the specified property.  It depends on the kind of sub-expression.
		/// </remarks>
		/// <returns>
		/// The value of the sub-expression, if available.
		/// </returns>
		object Evaluate(object item, IDataSourceDataProvider dataProvider, IDataSourceSchema schema);

		/// <summary>
		/// The data provider calls this to evaluate a sub-expression.
		/// </summary>
		/// <param name="item">An item, matching the schema, on which to evaluate the sub-expression.</param>
		/// <param name="dataProvider">Also, a custom data provider may be needed if a function filter is used within the expression.</param>
		/// <param name="schema">The schema of the item; this is needed for figuring out primitive value types within the evaluation.</param>
		/// <param name="environment">The expression environment which may be needed by some functions to provide custom context.</param>
		/// <remarks>
		/// The result is the value of the sub-expression.  For example, the literal value
		/// itself, or the value of the specified property.  It depends on the kind of sub-expression.
		/// </remarks>
		/// <returns>
		/// The value of the sub-expression, if available.
		/// </returns>
		object EvaluateWithEnvironment(object item, IDataSourceDataProvider dataProvider, IDataSourceSchema schema, IFilterExpressionEnvironment environment);

		/// <summary>
		/// Returns true if the expression is a property reference.
		/// </summary>
		bool IsPropertyReference { get; }

		/// <summary>
		/// Returns true if the expression is an operation.
		/// </summary>
		bool IsOperation { get; }

		/// <summary>
		/// Returns true if the expression is a function.
		/// </summary>
		bool IsFunction { get; }

		/// <summary>
		/// Returns true if the expression is a literal.
		/// </summary>
		bool IsLiteral { get; }

		/// <summary>
		/// Returns true if the expression is a null reference.
		/// </summary>
		bool IsNull { get; }

		/// <summary>
		/// Returns true if the expression is a wrapped sub-expression.
		/// </summary>
		bool IsWrapper { get; }

        /// <summary>
        /// Gets a value indicating whether this expression was auto generated (e.g. when negating a property comparison [Age &gt; 10] becomes Not(Age &gt; 10).
        /// </summary>
        bool IsAutoGenerated { get; }

        /// <summary>
        /// Marks the expression as auto generated.
        /// </summary>
        void MarkAutoGenerated();
    }

    /// <summary>
    /// Base type for IFilterExpressionEnvironments that serve one property reference resolution.
    /// </summary>
    [DontHide()]
    [DontObfuscate()]
    public interface IFilterExpressionEnvironment
    {
        /// <summary>
        /// Returns whether or not this variable is bound in the environment.
        /// </summary>        
        bool HasVariable(string variableName);

        /// <summary>
        /// Returns the value for a variable.
        /// </summary>        
        object GetVariableValue(string variableName);

        /// <summary>
        /// Sets the value for a variable.
        /// </summary>        
        void SetVariableValue(string variableName, object value);
    }

	/// <summary>
	/// A filter expression that represents a function application.
	/// </summary>
	/// <seealso cref="FilterExpression"/>
	/// <seealso cref="FilterExpressionEvaluationContext"/>
	/// <seealso cref="OperationFilterExpression"/>
	/// <seealso cref="OperationFilterExpression.Operator"/>
	/// <seealso cref="OperationFilterExpression.Operands"/>
	[DontHide]
	public interface IFunctionFilterExpression : IFilterExpression
	{
		/// <summary>
		/// A collection of filter expressions used as parameters to the function as given by the <see cref="FunctionType"/> member.
		/// </summary>
		FilterExpressionCollection FunctionArguments
		{
			// Holds the argument sub-expressions in order; each argument is itself an expression
			// evaluated against the same item.
			get;
		}

		/// <summary>
		/// Indicates the function type encapsulated in this filter expression.
		/// </summary>
		FilterExpressionFunctionType FunctionType
		{
			// Selects which function is applied to the arguments in FunctionArguments.
			get;
		}

		/// <summary>
		/// Returns true if the function has a parameter list.
		/// </summary>
		bool HasFunctionArguments
		{
			// Lets callers skip touching FunctionArguments when the function takes no parameters.
			get;
		}
	}

	/// <summary>
	/// A filter expression that represents a constant value.
	/// </summary>
	/// <seealso cref="FilterExpression"/>
	/// <seealso cref="FilterExpressionEvaluationContext"/>
	/// <seealso cref="OperationFilterExpression"/>
	/// <seealso cref="OperationFilterExpression.Operator"/>
	/// <seealso cref="OperationFilterExpression.LiteralValue"/>
	[DontHide]
	public interface ILiteralFilterExpression : IFilterExpression
	{
		/// <summary>
		/// Indicates the constant value encapuslated by this filter expression.
		/// </summary>
		/// <remarks>
		/// The value should not be null.
		/// </remarks>
		object LiteralValue
		{
			// Expected to be non-null; a null value is represented by the separate null expression
			// kind reported through IsNull.
			get;
		}

		/// <summary>
		/// Indicates whether a literal's value was set by a string literal or by a more complex expression.
		/// </summary>
		/// <remarks>
		/// This is used to support "quoteless" strings which only have a single alphanumeric component (such as field names)
		/// but are not quoted.
		/// </remarks>
		bool LeaveUnquoted
		{
			// When true, the literal is emitted without quotes, as for a single alphanumeric token
			// such as a field name.
			get;
		}
	}

	/// <summary>
	/// Used to turn in-memory filter expressions into os OData literals (e.g. turn a datatime into a string).
	/// </summary>
	[DontHide]
    [DontObfuscate]
    [ClientName("ODataLiteralEmitter")]
	public interface IODataLiteralEmitter
	{
        /// <summary>
        /// Emits the OData literal for the supplied value.
        /// </summary>
        /// <param name="value">The value to emit.</param>
        /// <param name="leaveUnquoted">Whether to leave an OData literal unquoted, useful for field names.</param>
        string EmitLiteral(object value, bool leaveUnquoted);
	}

	/// <summary>
	/// A filter expression that encapsulates a binary operator.
	/// </summary>
    [DontHide]
	public interface IOperationFilterExpression : IFilterExpression
	{
		/// <summary>
		/// The binary operator between its <see cref="Left"/> and <see cref="Right"/> operands.
		/// </summary>
		/// <remarks>
		/// There are two equality operators: 'Equals' and 'StrictlyEquals'.  
		/// These differ in how they compare values.
		/// <p>This is the list of operators and equivalent result of operation expression when "foo" and/or "bar" are property reference expressions.</p>
		/// <ul>
		/// <li><c>ConditionalAnd</c> ("foo" &amp;&amp; bar").</li>
		/// <li><c>ConditionalOr</c> ("foo" || bar").</li>
		/// <li><c>ConditionalNot</c> ("!foo").</li>
		/// <li><c>Equals</c> ("foo == bar").</li>
		/// <li><c>StrictlyEquals</c> ("foo === bar").</li>
		/// <li><c>NotEquals</c> ("foo != bar").</li>
		/// <li><c>GreaterThan</c> ("foo &gt; bar").</li>
		/// <li><c>GreaterThanOrEqual</c> ("foo &gt;= bar").</li>
		/// <li><c>LessThan</c> ("foo &lt; bar").</li>
		/// <li><c>LessThanOrEqual</c> ("foo &lt;= bar").</li>
		/// <li><c>Add</c> ("foo + bar").</li>
		/// <li><c>Subtract</c> ("foo - bar").</li>
		/// <li><c>Multiply</c> ("foo * bar").</li>
		/// <li><c>Modulus</c> ("foo % bar").</li>
		/// <li><c>Divide</c> ("foo / bar").</li>
		/// </ul>
		/// </remarks>
		/// <seealso cref="OperationFilterExpression.Operator"/>
		/// <seealso cref="FilterExpressionCompiler.BindingTablePrecedence"/>		
        [SwiftClientName("operation")]
        [KotlinClientName("operation")]
		FilterExpressionOperatorType Operator
		{
			// Determines how Left and Right are combined; a unary operator such as ConditionalNot
			// still uses this two-operand shape.
			get;
		}

		/// <summary>
		/// The left hand part of the binary operator to be applied.
		/// </summary>
		IFilterExpression Left
		{
			// The left operand, evaluated against the same item, provider and schema as the whole
			// expression.
			get;
		}

		/// <summary>
		/// The right hand part of the binary operator to be applied.
		/// </summary>
		IFilterExpression Right
		{
			// The right operand, evaluated against the same item, provider and schema as the whole
			// expression.
			get;
		}
	}

	/// <summary>
	/// A filter expression that represents a reference to a property/field of a data item.
	/// </summary>
	/// <seealso cref="FilterExpression"/>
	/// <seealso cref="FilterExpressionEvaluationContext"/>
	/// <seealso cref="OperationFilterExpression"/>
	/// <seealso cref="PropertyReferenceFilterExpression"/>
	/// <seealso cref="PropertyReferenceFilterExpression.PropertyReference"/>
	[DontHide]
	public interface IPropertyReferenceFilterExpression : IFilterExpression
	{
		/// <summary>
		/// The name of the referenced field/property.
		/// </summary>
		string PropertyReference
		{
			// The field or property name that is resolved against the item and schema when the
			// expression is evaluated.
			get;
		}
	}

	/// <summary>
	/// A data type that encapsulates a section of records of an ungrouped data source view.
	/// </summary>
	[DontHide]
	[JsonAPIIgnore]
	[JsonAPIRedirect("Synetors.Controls.DataSource.DefaultSectionInformation")]
	public interface ISectionInformation
	{
		/// <summary>
		/// Gets the index of the first record in this section.
		/// </summary>
		int StartIndex
		{
			// Zero-based position of the first record of this section in the ungrouped view.
			get;
		}

		/// <summary>
		/// Gets the index (inclusive) of the last record in this section.
		/// </summary>
		int EndIndex
		{
			// Inclusive, so a section with StartIndex 10 and EndIndex 14 spans five records.
			get;
		}
		/// <summary>
		/// Gets the list of properties by which this section is grouped.
		/// </summary>
		string[] GroupKeyProperties
		{
			// Paired by position with GroupKeyValues: the property at index i is grouped by the
			// value at index i.
			get;
		}
		/// <summary>
		/// Gets the list of values by which this section is grouped.
		/// </summary>
		object[] GroupKeyValues
		{
			// Same length and order as GroupKeyProperties.
			get;
		}				

		/// <summary>
		/// Gets list of summaries associated with this section.
		/// </summary>
		ISummaryResult[] SummaryResults
		{
			// Summaries computed over the records from StartIndex to EndIndex.
			get;
		}
	}

	/// <summary>
	/// A data type that encapsulates the summary data of a specific data source view record(s).
	/// </summary>
	[DontHide]
	[JsonAPIIgnore]
	[JsonAPIRedirect("Synetors.Controls.DataSource.DefaultSummaryResult")]
	public interface ISummaryResult
	{
		/// <summary>
		/// If this result is summarizes grouping, returns the corresponding group key values.
		/// </summary>
		object[] GroupKey
		{
			// Settable so a result can be tagged with the group it summarizes after it has been
			// computed.
			get;
			set;
		}

		/// <summary>
		/// Gets the property name or path to the summarized value.
		/// </summary>
		string PropertyName
		{
			// Identifies which value of each record was aggregated.
			get;
		}

		/// <summary>
		/// Gets the type of summary operand.
		/// </summary>
		DataSourceSummaryOperand Operand
		{
			// The aggregation applied to the values at PropertyName.
			get;
		}

		/// <summary>
		/// Gets the computed summary value.
		/// </summary>
		object Value
		{
			// Settable so the computed value can be filled in or replaced after the result object
			// exists.
			get;
			set;
		}

		/// <summary>
		/// Specifies the index of the summary description corresponding to this result.
		/// </summary>
		/// <value>The summary index.</value>
		int SummaryIndex
		{
			// Links this result back to the summary description at the same index, so reordering
			// the descriptions requires updating this index.
			get;
			set;
		}

		/// <summary>
		/// Indicates whether the summary result is meant be displayed.
		/// </summary>
		/// <value><c>true</c> if [should display]; otherwise, <c>false</c>.</value>
		bool ShouldDisplay
		{
			// Lets a computed result be kept while hidden from display.
			get;
			set;
		}
	}
}
