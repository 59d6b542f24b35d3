using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Synetors.Data
{
	/// <summary>
	/// Describes one property of the data items as a field of a grid.
	/// </summary>
	public class DataField
	{
		public DataField( string name, Type fieldType )
		{
			this.Name = name;
			this.FieldType = fieldType;
			this.AutoGenerate = true;
			this.AllowEdit = true;
			this.AllowEditingForAddNew = true;
		}

		public string Name { get; private set; }

		public Type FieldType { get; private set; }

		/// <summary>
		/// Whether the field is shown without being declared.
		/// </summary>
		public bool AutoGenerate { get; set; }

		public string DisplayName { get; set; }

		public string GroupName { get; set; }

		public int Order { get; set; }

		public bool ApplyFormatStringInEditMode { get; set; }

		public bool ConvertEmptyStringToNull { get; set; }

		public string FormatString { get; set; }

		public string NullDisplayText { get; set; }

		public bool AllowEdit { get; set; }

		public bool AllowEditingForAddNew { get; set; }
	}

	/// <summary>
	/// Builds the fields of a data item type: one DataField per public property, made by
	/// GenerateDataField, of which the auto-generated ones are kept in Order.
	/// </summary>
	/// <typeparam name="T">The data item type.</typeparam>
	public class DataManager<T>
	{
		private IList<DataField> dataFields;

		public IList<DataField> DataFields
		{
			get
			{
				if ( this.dataFields == null )
				{
					this.dataFields = typeof( T ).GetProperties( BindingFlags.Public | BindingFlags.Instance )
						.Select( this.GenerateDataField )
						.Where( dataField => dataField.AutoGenerate )
						.OrderBy( dataField => dataField.Order )
						.ToList( );
				}
				return this.dataFields;
			}
		}

		protected virtual DataField GenerateDataField( PropertyInfo info )
		{
			return new DataField( info.Name, info.PropertyType );
		}
	}

	/// <summary>
	/// Tells which DataManager type to use for the data items; the type is an open generic that
	/// the caller closes over the item type.
	/// </summary>
	public abstract class DataManagerProvider
	{
		public abstract Type ResolveDataManagerType( );
	}
}
