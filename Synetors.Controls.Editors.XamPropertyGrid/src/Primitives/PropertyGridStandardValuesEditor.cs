	using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Reflection;
using System.ComponentModel;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// Lists the values a TypeConverter offers, or else the type's constant fields, such as enum
	/// members.
	/// </summary>
	internal class PropertyGridStandardValuesEditor : PropertyGridComboEditorBase
	{
		#region Base class overrides

		#region CreateItemsSource

		protected override List<object> CreateItemsSource()
		{
			// Get a reference to the property item and the datasource type
			PropertyGridPropertyItem propertyItem = this.PropertyItemToEdit;
			Type typeOfObject = propertyItem.PropertyType;

			// Prepare the objects we'll return to the combo
			List<object> itemsSource = new List<object>();

			// First look for Standard TypeConverter Values...
			if (propertyItem.AreStandardValuesSupported)
			{
				// TypeConverter standard values take precedence; constant fields are used only
				// when none are supported.
				itemsSource.AddRange(propertyItem.StandardValues);
			}
			// Second inspect the type's own predefined fields for 
			// "known" value types
			else if ( typeOfObject != null )
			{ 
				// reflect on the data type to get the values to fill the combo box with
				var fields = from x in typeOfObject.GetFields()
							 where x.IsLiteral == true
							 select x;

				foreach (var field in fields)
				{
					var results = field.GetCustomAttributes(typeof(BrowsableAttribute), false);
					// A field marked [Browsable(false)] is hidden; fields without the attribute
					// are listed.
					if (results.Length == 1)
					{
						var browsableAttribute = results[0] as BrowsableAttribute;
						if (!browsableAttribute.Browsable)
						{
							continue;
						}
					}

					// Constant fields are static, so the argument passed to GetValue is ignored.
					itemsSource.Add(field.GetValue(typeOfObject));
				}
			}

			return itemsSource;
		}

		#endregion //CreateItemsSource

		#endregion //Base class overrides
	}
}
