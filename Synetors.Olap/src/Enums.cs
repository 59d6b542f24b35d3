namespace Synetors.Olap
{
    /// <summary>
    /// The first eleven members count up from 0, so AverageOfChildren is 10. The explicit values
    /// skip 11 and 12, and FirstNonEmpty (13) is declared after LastNonEmpty (14), so the
    /// declaration order does not match the numeric order.
    /// </summary>
    public enum AggregatorType
    {
        /// <summary>
		/// Unknown.
		/// </summary>
		Unknown,
		/// <summary>
		/// Sum.
		/// </summary>
		Sum,
		/// <summary>
		/// Count.
		/// </summary>
		Count,
		/// <summary>
		/// Smallest of a set.
		/// </summary>
		Min,
		/// <summary>
		/// Largest of a set.
		/// </summary>
		Max,
		/// <summary>
		/// Average value.
		/// </summary>
		Average,
		/// <summary>
		/// Statistical variance.
		/// </summary>
		Var,
		/// <summary>
		/// Statistical standard deviation.
		/// </summary>
		Std,
		/// <summary>
		/// Count of distinct values.
		/// </summary>
		DistinctCount,
		/// <summary>
		/// None, never rolled up.
		/// </summary>
		None,
		/// <summary>
		/// Average of the immediate children only. That is, do not include grandchildren.
		/// </summary>
		AverageOfChildren,


		/// <summary>
		/// The last non-empty value.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This aggregation type corresponds to Microsoft&#39;s LastNonEmpty.
		/// </para>
		/// </remarks>
		LastNonEmpty = 14,

		/// <summary>
		/// The first non-empty value.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This aggregation type corresponds to Microsoft&#39;s FirstNonEmpty.
		/// </para>
		/// </remarks>
		FirstNonEmpty = 13,

		/// <summary>
		/// Determined by an account dimension.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This aggregation type corresponds to Microsoft&#39;s ByAccount.
		/// </para>
		/// </remarks>
		ByAccount = 15,



		/// <summary>
		/// Set apart from the other values at 127.
		/// </summary>
		Calculated = 127,
    }

    public enum DateFilterConditions
    {
        Equals,
        DoesNotEqual,
        Before,
        BeforeOrEquals,
        After,
        AfterOrEquals,
        Between,
        NotBetween
    }
}
