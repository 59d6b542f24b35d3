using System.Collections.Generic;
using System.Collections.ObjectModel;
using Synetors.Olap.Data;

namespace Synetors.Olap
{
	/// <summary>
	/// Класс - контейнер для элементов OLAP куба. Используется для хранения свойств Members, Measures, Dimensions, Hierarchies, Columns
	/// </summary>
	public class OlapElementCollection<T> : ReadOnlyCollection<T>
		where T : class, IOlapElement
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		public OlapElementCollection(IList<T> list)
			: base(list)
		{
		}

		#region UniqueNameIndexesOnly Property

		/// <summary>
		/// Gets or sets whether to return items only if matching by UniqueName
		/// without matching by Name if no match occurs by UniqueName. Default value is <c>false</c>.
		/// </summary>
		public bool UniqueNameIndexesOnly
		{
			// Only changes the fallback to Name; a UniqueName match is always tried first.
			get;
			set;
		}

		#endregion //UniqueNameIndexesOnly Property

		#region this[string name] Property

		/// <summary>
		/// Gets the item with the given name. Returns a null reference if not found.
		/// </summary>
		public new T this[string name]
		{
			get
			{
				// see if it equals the UniqueName, which can contain/represent any casing
				for (int i = 0; i < this.Items.Count; i++)
				{
					IOlapElement item = this.Items[i];
					// Plain string equality, so the match is case-sensitive and ordinal.
					if (item != null && item.UniqueName == name)
						return item as T;
				}

				// With this set, a miss on UniqueName returns null without trying Name.
				if (this.UniqueNameIndexesOnly)
					return null;

				for (int i = 0; i < this.Items.Count; i++)
				{
					IOlapElement item = this.Items[i];
					// The first element whose Name matches wins, even if later elements share the
					// same Name.
					if (item != null && item.Name == name)
						return item as T;
				}

				return null;
			}
		}

		#endregion //this[string name] Property
	}
}
