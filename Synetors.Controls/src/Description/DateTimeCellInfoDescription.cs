/*
 * Extends the cell description with a date-time value and its formatting: an override format
 * string, an array of format specifiers, a format reference, a format name and an offset flag.
 * Each setter stores the value and calls MarkDirty with the property name. Static fields mark the
 * type as marshalled by value under its own alias.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System;
using Synetors.Controls.Description.Charts;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public class DateTimeCellInfoDescription : CellInfoDescription
	{
		/// <summary>
		/// Overrides the CellInfoDescription type name with "DateTimeCellInfo".
		/// </summary>
		public override string Type { get { return "DateTimeCellInfo"; } }

        public DateTimeCellInfoDescription()
        {
        }
		
		/// <summary>
		/// A value-type field, so it holds default(DateTime) until set, never null.
		/// </summary>
		System.DateTime _dateTimeValue;
		[ClientName("dateTimeValue")]
		public System.DateTime DateTimeValue
		{
			get
			{
				return this._dateTimeValue;
			}
			set
			{
				this._dateTimeValue = value;
				MarkDirty("DateTimeValue");
			}
		}
		
		string _formatStringOverride;
		[ClientName("formatStringOverride")]
		public string FormatStringOverride
		{
			get
			{
				return this._formatStringOverride;
			}
			set
			{
				this._formatStringOverride = value;
				MarkDirty("FormatStringOverride");
			}
		}
		
		/// <summary>
		/// Only assigning a new array goes through MarkDirty. Editing elements of the current array
		/// in place does not mark it dirty.
		/// </summary>
		FormatSpecifierDescription[] _formatSpecifiers;
		[ClientName("formatSpecifiers")]
		public FormatSpecifierDescription[] FormatSpecifiers
		{
			get
			{
				return this._formatSpecifiers;
			}
			set
			{
				this._formatSpecifiers = value;
				MarkDirty("FormatSpecifiers");
			}
		}
		
		string _formatOverrideRef;
		[ClientName("formatOverrideRef")]
		public string FormatOverrideRef
		{
			get
			{
				return this._formatOverrideRef;
			}
			set
			{
				this._formatOverrideRef = value;
				MarkDirty("FormatOverrideRef");
			}
		}
		
		string _dateTimeFormat;
		[ClientName("dateTimeFormat")]
		public string DateTimeFormat
		{
			get
			{
				return this._dateTimeFormat;
			}
			set
			{
				this._dateTimeFormat = value;
				MarkDirty("DateTimeFormat");
			}
		}
		
		/// <summary>
		/// A plain flag with no link to DateTimeValue in this class. Setting it does not change the
		/// stored date.
		/// </summary>
		bool _isOffsetValue;
		[ClientName("isOffsetValue")]
		public bool IsOffsetValue
		{
			get
			{
				return this._isOffsetValue;
			}
			set
			{
				this._isOffsetValue = value;
				MarkDirty("IsOffsetValue");
			}
		}

		[DontObfuscate]
		private static bool __marshalByValue = true;
		/// <summary>
		/// The alias "DateTimeCellModel" differs from the Type string "DateTimeCellInfo", so the
		/// two names cannot be used in place of each other.
		/// </summary>
		[DontObfuscate]
		private static string __marshalByValueAlias = "DateTimeCellModel";
	}
}
