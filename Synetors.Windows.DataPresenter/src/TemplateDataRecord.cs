using System;
using System.Collections.Generic;


namespace Synetors.Windows.DataPresenter
{
	/// <summary>
	/// Record that holds template cell values in a dictionary keyed by field instead of reading
	/// them from a data item; values reach presenters only through SetValue and ClearValue.
	/// </summary>
	internal class TemplateDataRecord : DataRecord
	{
		private Dictionary<Field, object> _values;
		private int _lastCacheVersion;

		internal TemplateDataRecord(FieldLayout fieldLayout, RecordCollectionBase parentCollection)
			: base(fieldLayout, parentCollection, null)
		{
			this._values = new Dictionary<Field, object>();
		}

		/// <summary>
		/// Returns the value of the cell based on the Field that's passed in
		/// </summary>
		/// <param name="fld">The field for which the value is to be returned.</param>
		/// <param name="useConverter">Specifies whether to use the Value converter if any specified for the Field.</param>
		/// <returns>Returns the cell value</returns>
		public override object GetCellValue(Field fld, bool useConverter)
		{
			GridUtilities.ValidateNotNull(fld);

			// Only fields owned by this record's own FieldLayout are accepted; a field from any
			// other layout throws even if its name matches.
			if (fld.Owner != this.FieldLayout)
				throw new ArgumentException();

			object val;

			// A field with no stored value reports the default for its resolved edit type and data
			// type, so clearing a value reverts the cell to that default rather than to null.
			if (!_values.TryGetValue(fld, out val))
				val = Field.GetDefaultDataForType(fld.EditAsTypeResolved, fld.DataType);

			return val;
		}

		/// <summary>
		/// Gets a value indicating whether the current record is used as the TemplateDataRecord of a FieldLayout
		/// </summary>
		/// <seealso cref="FieldLayout.TemplateDataRecord"/>
		internal override bool IsTemplateDataRecord
		{
			get { return this.FieldLayout != null && this.FieldLayout.TemplateDataRecord == this; }
		}
		/// <summary>
		/// Sets the value of the passed in field
		/// </summary>
		/// <param name="fld">The filed for which the value is to be set.</param>
		/// <param name="value">The value</param>
		/// <param name="useConverter">Specifies whether to use the Value converter if any specified for the Field.</param>
		/// <param name="errorInfo">If there were any errors when setting the value, will be populated when the method returns.</param>
		/// <param name="dontSetDataChanged">Specifies if the data source's DataChanged property should not be set, usually occurs when initializing data</param>
		/// <returns>Returns whether the value was set successfully</returns>
		internal override bool SetCellValue(Field fld, object value, bool useConverter, out DataErrorInfo errorInfo, bool dontSetDataChanged)
		{
			// Writes through the normal cell-value path are ignored and report failure; template
			// values change only through SetValue.
			errorInfo = null;
			return false;
		}

		internal override ViewableRecordCollection ViewableChildRecordsIfNeeded { get { return null; } }

		internal void ClearAll()
		{
			// The keys are copied first because ClearValue removes entries, and removing from the
			// dictionary while enumerating its Keys collection would throw.
			Field[] fields = new Field[this._values.Keys.Count];
			this._values.Keys.CopyTo(fields, 0);

			foreach (Field field in fields)
				this.ClearValue(field);
		}

		internal void ClearValue(Field fld)
		{
			if (this._values.ContainsKey(fld))
			{
				this._values.Remove(fld);
				this.UpdateCell(fld);
			}
		}

		internal void SetValue(Field fld, object value)
		{
			this._values[fld] = value;
			this.UpdateCell(fld);
		}

		private void UpdateCell(Field fld)
		{
			// A presenter is looked up on demand; when none is attached, the autosizing helper may
			// supply one from the template record cache, and the result is stored on the cell so
			// later updates reuse it.
			Cell cell = this.Cells[fld];
			CellValuePresenter cvp = cell.AssociatedCellValuePresenterInternal;
			if (cvp == null)
			{
				// Check for autosizing
				cvp = AutoSizeFieldHelper.GetCellPresenter(fld, this.FieldLayout.TemplateDataRecordCache);

				cell.AssociatedCellValuePresenterInternal = cvp;
			}

			// If there is an associated cell presenter, set the data value into it. Otherwise, the value
			// is just left in the _values collection.
			if (cvp != null)
				cvp.SetValueInternal(this.GetCellValue(fld), false);
		}

		internal void VerifyCachedCellElements()
		{
			FieldLayout tdrFieldLayout = this.FieldLayout;

			// Presenters cached on cells are only valid for one cache version; when the version
			// moves, every allocated cell drops its presenter so UpdateCell looks it up again.
			if (this._lastCacheVersion != tdrFieldLayout.TemplateDataRecordCache.CacheVersion)
			{
				this._lastCacheVersion = tdrFieldLayout.TemplateDataRecordCache.CacheVersion;

				FieldCollection fields = tdrFieldLayout.Fields;
				int fieldCount = fields.Count;

				for (int i = 0; i < fieldCount; i++)
				{
					Field fld = fields[i];
					// Cells that were never allocated are skipped so this check does not create
					// cells.
					Cell cell = this.GetCellIfAllocated(fld);

					if (cell != null)
						cell.AssociatedCellValuePresenterInternal = null;
				}
			}
		}
	}
}
