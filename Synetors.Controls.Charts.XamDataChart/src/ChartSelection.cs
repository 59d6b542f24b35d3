using System;
using System.Collections.Generic;
using Synetors.Controls.ResourceHelpers;
using System.Collections;
using Synetors.Collections;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.Interactions;
using Synetors.Controls.Charts.Primitives;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Compares chart selections by their series and item.
	/// </summary>
	internal class ChartSelectionEqualityComparer : IEqualityComparer<ChartSelection>
	{
		/// <summary>
		/// Same rule as ChartSelection.Equals: same series instance and same item, with Item
		/// compared by reference.
		/// </summary>
		public bool Equals(ChartSelection x, ChartSelection y)
		{
			if (object.ReferenceEquals(x, y))
			{
				return true;
			}

			// With both null the reference check above already returned true, so x and y are both
			// set beyond this point.
			if (x == null && y != null)
			{
				return false;
			}

			if (x != null && y == null)
			{
				return false;
			}

			return x.Series == y.Series && x.Item == y.Item;
		}

		/// <summary>
		/// Items and series without a hash both leave the seed of 31, so a selection of (null,
		/// null) hashes to 31. XOR makes the result the same whichever field is which.
		/// </summary>
		public int GetHashCode(ChartSelection obj)
		{
			int hash = 31;

			if (obj.Item != null)
			{
				hash ^= obj.Item.GetHashCode();
			}

			if (obj.Series != null)
			{
				hash ^= obj.Series.GetHashCode();
			}

			return hash;
		}
	}

	/// <summary>
	/// Represents an item selected via the highlighting layer
	/// </summary>
	/// <remarks>
	/// <para>
	/// The ChartSelection is a generic way of identifying the origin of each item in the <see cref="SeriesViewer.GetSelection"/>
	/// collection. It contains both the series from which a particular item was selected, and the index. ChartSelection
	/// implements equality functionality, just like <see cref="Object.Equals"/>, i.e. when ==/Equals is invoked on two instances
	/// it is determining not if they are the same instance, but if they represent the same data item in the same series.
	/// </para>
    /// </remarks>
    [System.Runtime.CompilerServices.JsonAPIMarshalByValueAttribute]
    [System.Runtime.CompilerServices.TSEmitModuleDefinitionsAttribute]
    [System.Runtime.CompilerServices.TSWidgetAttribute]
    [System.Runtime.CompilerServices.JAVAWidgetAttribute]
    [System.Runtime.CompilerServices.HybridJavaWidgetAttribute]
	public class ChartSelection
	{
		
		/// <summary>
		/// Gets or sets the item.
		/// </summary>
		/// <value>
		/// The item.
		/// </value>
		/// <remarks>
		/// If the user has not provided an item source for the series (<see cref="DataSeries.ItemsSource"/> is null),
		/// this will be an item from a collection built internally from the binding definitions, such as a collection
		/// of property bags. Otherwise, the item should be the user's data item, e.g. an instance of their data object
		/// type. If the user did not include a data object type, this will return `System.Collections.Generic.IDictionary&lt;System.String,System.Object&gt;`.
		/// </remarks>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        [System.Runtime.CompilerServices.JsonAPIPrimitiveValueAttribute]
        public object Item { get; set; }

        /// <summary>
        /// Gets or sets the series.
        /// </summary>
        /// <value>
        /// The series instance.
        /// </value>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        [System.Runtime.CompilerServices.JsonAPITreatAsRefAttribute]
        public Series Series { get; set; }

        SeriesMatcher _matcher;
        /// <summary>
        /// Gets or sets a matcher that may be used
        /// to find an equivalent series in the chart (in cases where Series is null.
        /// </summary>
        /// <value>
        /// The matcher.
        /// </value>
        public SeriesMatcher Matcher
        {
            get
            {
                if (_matcher == null && this.Series != null)
                {
                    // Built from the series once and cached; it stays stale if Series is later
                    // replaced.
                    _matcher = this.Series.ResolveValidMatcher();
                }

                return _matcher;
            }
            set
            {
                _matcher = value;
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object other)
        {
            // Equals is overridden without GetHashCode, so hashed collections should use
            // ChartSelectionEqualityComparer.
            ChartSelection s = other as ChartSelection;

            if (s == null)
            {
                return false;
            }

            // Item is compared with == on object, which means reference equality, so equal but
            // separate boxed values do not match.
            return s.Series == this.Series && s.Item == this.Item;
        }

		/// <summary>
		/// Rebinds a selection that has only a matcher to the first matching series in the target;
		/// does nothing when Series is already set or no match exists.
		/// </summary>
		internal void EnsureMatcher(Synetors.Controls.SeriesViewer target)
		{
			if (this._matcher != null && this.Series == null)
			{
				var series = 
					Synetors.Controls.Charts.SeriesMatcherHelper.FindMatches(target, this._matcher);

				if (series != null && series.Length > 0)
				{
					this.Series = series[0];
				}
			}
		}
    }
}
