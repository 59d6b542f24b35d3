using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Synetors.Controls.Editors
{
	/// <summary>
	/// A collection of <see cref="PropertyGridEditorDefinition"/> instances.
	/// </summary>
	public class PropertyGridEditorDefinitionCollection : ObservableCollection<PropertyGridEditorDefinition>
	{
		#region Constructor

		internal PropertyGridEditorDefinitionCollection( XamPropertyGrid propertyGrid )
			: base()
		{
			CoreUtilities.ValidateNotNull( propertyGrid, "propertyGrid" );

			// The owning grid is set once here. The setter is private, so the collection cannot be
			// moved to another grid.
			this.PropertyGrid = propertyGrid;
		}

		#endregion Constructor

		#region Methods
		#region GetByCategory

		/// <summary>
		/// Gets the first <see cref="PropertyGridEditorDefinition"/> with a matching <see cref="PropertyGridEditorDefinition.Category"/> within this collection, or null.
		/// </summary>
		/// <param name="categoryName">The name of the category to match.</param>
		public PropertyGridEditorDefinition GetByCategory( string categoryName )
		{
			// This is a linear scan in collection order, and the first match wins. A later
			// definition with the same category is never returned. Matching is case-sensitive, and
			// a null name matches a null Category.
			foreach ( var item in this.Items )
			{
				if ( item.Category == categoryName )
				{
					return item;
				}
			}

			return null;
		}

		#endregion GetByCategory
		#region GetByPropertyName

		/// <summary>
		/// Gets the first PropertyGridEditorDefinition within this collection that shares the speciifc property name, or null.
		/// </summary>
		/// <param name="propertyName">The exact name of the property.</param>
		public PropertyGridEditorDefinition GetByPropertyName( string propertyName )
		{
			foreach ( var item in this.Items )
			{
				var targetProperties = item.TargetProperties;

				// Every scanned definition must have a non-null TargetProperties, because Where on
				// null throws. As with categories, the first definition listing the name wins.
				if ( targetProperties.Where( x => x == propertyName ).Any() )
				{
					return item;
				}
			}

			return null;
		}

		#endregion GetByPropertyName
		#region GetByTargetType

		/// <summary>
		/// Gets the first <see cref="PropertyGridEditorDefinition"/> with the same <see cref="PropertyGridEditorDefinition.TargetType"/>, or null.
		/// </summary>
		/// <param name="targetType">The target type to look for.</param>
		public PropertyGridEditorDefinition GetByTargetType( Type targetType )
		{
			foreach ( var item in this.Items )
			{
				// Only exact type equality counts. A definition for a base class or interface does
				// not match a derived type.
				if ( item.TargetType == targetType )
				{
					return item;
				}
			}

			return null;
		}

		#endregion GetByTargetType
		#endregion Methods
		#region Properties

		/// <summary>
		/// Gets the <see cref="XamPropertyGrid"/> to which the collection belongs.
		/// </summary>
		public XamPropertyGrid PropertyGrid
		{
			get;
			private set;
		}

		#endregion Properties
	}
}
