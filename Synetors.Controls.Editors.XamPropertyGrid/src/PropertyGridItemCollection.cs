using System.Collections.ObjectModel;
using System.Linq;

namespace Synetors.Controls.Editors
{
	/// <summary>
	/// A feed-only collection of <see cref="PropertyGridItem"/>'s, meaning this collection should not be used to try to add, remove, or otherwise
	/// change the items in the <see cref="XamPropertyGrid"/> on which this object lives.
	/// <para>
	/// Instead of Adding or Removing items from this list, the instance of the Product class that is the <see cref="PropertyGridPropertyItem.SourceObject"/>
	/// that can contain one or more <see cref="PropertyGridPropertyItem"/>'s would be the modified and then you would call the <see cref="XamPropertyGrid.Refresh(bool)"/> method to
	/// rebuild the items from that source object.
	/// </para>
	/// </summary>
	public class PropertyGridItemCollection : ReadOnlyObservableCollection<PropertyGridItem>
	{
		/// <summary>
		/// The base wraps the given list rather than copying it. Changes the grid makes to that
		/// list show through and raise change notifications here, while callers cannot add or
		/// remove through this wrapper.
		/// </summary>
		internal PropertyGridItemCollection( ObservableCollection<PropertyGridItem> list, XamPropertyGrid propertyGrid )
			: base( list )
		{
			CoreUtilities.ValidateNotNull( list, "list" );
			CoreUtilities.ValidateNotNull( propertyGrid, "propertyGrid" );

			// The grid is fixed at construction, since the setter is private.
			this.PropertyGrid = propertyGrid;
		}

		/// <summary>
		/// Gets the <see cref="XamPropertyGrid"/> with which this object is associated with.
		/// </summary>
		public XamPropertyGrid PropertyGrid
		{
			get;
			private set;
		}
	}
}
