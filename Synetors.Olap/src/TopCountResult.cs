using System;

namespace Synetors.Olap
{
	/// <summary>
	/// Represent result of top count opreation.
	/// </summary>
	public class TopCountResult<T> : IAggregationResult<T, TopCountCache<T>>
	{		
		TopCountCache<T> _cache = null;

		#region ctor

		///<summary>
		///Creates result of top count opreation.
		///</summary>
		public TopCountResult()
		{
			// Every result owns its own cache, so Value always has a cache to read from.
			_cache = new TopCountCache<T>();
		}

		#endregion //ctor

		#region Cache

		/// <summary>
		/// Result Cache
		/// </summary>
		public TopCountCache<T> Cache
		{
			get
			{
				return _cache;
			}
		}

		#endregion

        #region Value

        /// <summary>
        /// Result value.
        /// </summary>
        public T Value
        {
            get
            {
                // Value is derived from the cache on every read, so it follows later changes to
                // the cache.
                return Cache.TopItem;
            }

            set
            {
                // Value is read-only in practice; the setter exists only to satisfy the interface.
                throw new NotSupportedException();
            }
        }

        #endregion

        #region IAggregationResult Implementation

        object IAggregationResult.Value { get { return this.Value; } }

        object IAggregationResult.Cache { get { return this.Cache; } }

        #endregion
    }
}
