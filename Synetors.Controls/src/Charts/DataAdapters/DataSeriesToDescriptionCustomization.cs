namespace Synetors.Controls.Charts.DataAdapters
{
	using System;
	using System.Linq;
	using System.Runtime.CompilerServices;


	/// <summary>
	/// This class is superflous -- mainly I need to do a bit of work to know what the other side desires ,and we don't have that now.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class DataSeriesToDescriptionCustomization
	{
		/// <summary>
		/// Order and MatchParentIndex start at -1 until a rule assigns them.
		/// </summary>
		public DataSeriesToDescriptionCustomization()
		{
			Order = -1;
			MatchParentIndex = -1;
		}

		/// <summary>
		/// The object whose name matches 'matchtype'
		/// </summary>
		public object Owner { get; set; }

		/// <summary>
		/// The order we should apply these-- collections need to go in ref order.
		/// </summary>
		public int Order { get; set; }

		/// <summary>
		///  -- matches the name in the chart, so OXYPLOT.Annotation.
		/// </summary>
		public string MatchType { get; set; }
		/// <summary>
		/// This is a class property in 'matchType' that we change.  'xyplot.X' Annotation model differentiates not X vs. Y (which is useful for the editor, but context independent.)
		/// </summary>
		public string PropertyName { get; set; }
		/// <summary>
		/// May be set from a hint.  The value of the 'property' we set, e.g. 'PropertyName' = "Plot.Axes[0]", 'PropertyValue' = the path to the axis at Axes[0] (e.g "Title for an axis")
		/// </summary>
		public object PropertyValue
		{
			// The value is computed once from Owner and PendingDescription, then cached. A getter
			// that returns null is called again on every read.
			get
			{
				if (_propertyValue == null && this.ValueGetter != null)
				{
					_propertyValue = ValueGetter(this.Owner, this.PendingDescription);
				}
				return _propertyValue;
			}
			set
			{
				_propertyValue = value;
			}
		}

		/// <summary>
		/// Some lazy loading mechanisms -- when we can compute the appropriate property based on a future description -- e.g. when we change the description to a scatter,
		/// then set the "ScatterX" -- since ScatterY is also part of the scatter (for example) we can defer the calculation of these object paths until the description is set, at the latest moment.
		/// </summary>
		public object PendingDescription
		{
			get
			{
				return _pendingDescription;
			}
			// The cache is cleared only when a getter exists and the new description is non-null
			// and a different reference. Setting it to null keeps the old cached value.
			set
			{
				var prev = _pendingDescription;
				_pendingDescription = value;
				if (this.ValueGetter != null && _pendingDescription != null)
				{
					if (_pendingDescription != prev)
					{
						_propertyValue = null;
					}
				}
			}
		}

		private object _propertyValue;
		private object _pendingDescription;

		/// <summary>
		/// Collections can be inserted with an index.
		/// </summary>
		public bool IsCollectionInsertionAtEnd { get; set; }
		/// <summary>
		/// Collections can be inserted with an index.
		/// </summary>
		public bool IsCollectionInsertionAtStart { get; set; }
		/// <summary>
		/// Collections can be inserted with an index.
		/// </summary>
		public bool IsCollectionInsertionAtIndex { get; set; }
		/// <summary>
		/// Collections can be removed with an index.
		/// </summary>
		public bool IsCollectionRemovaltIndex { get; set; }

		/// <summary>
		/// Must be set by the rule, and must be the index from the serialized description.
		/// The target will provide this description as needed, lazily.  We don't know the objects ahead of time, they are owned by MQ objects and generated at runtime.
		///	Furthermore you can't use the data we are transforming because it might not exist at the model layer, or it might be 'synthetic' -- AFAIK our analysis model doens't give us access tothe source anyway, but is entirely synthetic itself, duplicating values.
		/// </summary>
		public int CollectionIndex { get; set; }
		public int MatchParentIndex { get; set; }

		/// <summary>
		/// A getter that computes the property, based on the <see cref="PendingDescription"/> property.
		/// This would assume that the PendingDescription, when set along with the 'description' (what we see in 'Match Type') fully describes the expected property reference
		/// without need for the PropertyValue.
		/// </summary>
		internal Func<object, object, object> ValueGetter { get; set; }
	}
}
