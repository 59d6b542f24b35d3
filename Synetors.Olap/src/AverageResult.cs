/*
 * Pairs a nullable decimal average with an AverageValue<T> cache, exposing both again, boxed,
 * through the non-generic IAggregationResult.
 */
namespace Synetors.Olap
{
	public class AverageResult<T> : IAggregationResult<decimal?, AverageValue<T>>
	{
		public AverageResult(decimal? value, AverageValue<T> chache)
		{
			this.Value = value;
			this.Cache = chache;
		}

		#region IAggregationResult<decimal?,AverageValue<T>> Members

		public decimal? Value { get; set; }

		public AverageValue<T> Cache { get; set; }

		#endregion

		#region IAggregationResult Members

		/// <summary>
		/// Boxing a null decimal? yields a null object.
		/// </summary>
		object IAggregationResult.Value
		{
			get { return this.Value; }
		}
		object IAggregationResult.Cache
		{
			get { return this.Cache; }
		}

		#endregion
	}
}
