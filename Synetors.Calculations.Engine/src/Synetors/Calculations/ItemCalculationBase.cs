namespace Synetors.Calculations
{
	/// <summary>
	/// A typed collection of <see cref="ItemCalculationBase"/> items.
	/// </summary>
	/// <typeparam name="T">The type of instance that this collection must contain, this value must type of <see cref="ItemCalculationBase"/></typeparam>
	public class ItemCalculationBaseCollection<T> : Synetors.Collections.ObservableCollectionExtended<T>
		where T : ItemCalculationBase
	{
		/// <summary>
		/// An internal constructor means only types in this assembly can derive from this
		/// collection.
		/// </summary>
		internal ItemCalculationBaseCollection()
		{
		}

		/// <summary>
		/// Calls InvalidateReference on every item in collection order. An empty collection does
		/// nothing.
		/// </summary>
		internal void InvalidateReferences()
		{
			// Items can be typed as the base class because T is constrained to
			// ItemCalculationBase.
			foreach (ItemCalculationBase item in this)
				item.InvalidateReference();
		}
	}

	/// <summary>
	/// ItemCalculation for a particular item based on a single CalculationExpressionProvider.
	/// </summary>
	public sealed class ItemCalculationCollection : ItemCalculationBaseCollection<ItemCalculation>
	{
		/// <summary>
		/// Initializes an instance of the <see cref="ItemCalculationCollection"/> class.
		/// </summary>
		public ItemCalculationCollection()
			: base()
		{
		}
	}

	/// <summary>
	/// A ListCalculation which fills a collection of calcualted items from a single CalculationExpressionProvider.
	/// </summary>
	public sealed class ListCalculationCollection : ItemCalculationBaseCollection<ListCalculation>
	{
		/// <summary>
		/// Initializes an instance of the <see cref="ListCalculationCollection"/> class.
		/// </summary>
		public ListCalculationCollection()
			: base()
		{
		}
	} 
}
