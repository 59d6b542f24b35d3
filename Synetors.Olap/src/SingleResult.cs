namespace Synetors.Olap
{
	/// <summary>
	/// Represents a generic aggregation result with no cache.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class SingleResult<T> : IAggregationResult<T, T>
	{
		/// <summary>
		/// The value and the cache share this single field, so setting Value also changes what
		/// Cache returns.
		/// </summary>
		private T _value;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:SingeResult"/> class.
		/// </summary>
		/// <param name="value"></param>
		public SingleResult(T value)
		{
			this.Value = value;
		}

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		public T Value
		{
			get { return _value; }
			set { _value = value; }
		}

		/// <summary>
		/// Gets the cache.
		/// </summary>
		/// <value>The cache.</value>
		public T Cache
		{
			// Returns the same field as Value. For min and max, the running extreme is the entire
			// state needed to keep accumulating.
			get { return _value; }
		}

		object IAggregationResult.Value
		{
			get
			{
				// The explicit non-generic implementation boxes the value for callers that only
				// know IAggregationResult.
				return this.Value;
			}
		}

		object IAggregationResult.Cache
		{
			get
			{
				// Same field as Value, boxed.
				return this.Cache;
			}
		}
	}
}
