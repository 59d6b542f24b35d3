/*
 * Holds a column-exporting event detail as plain properties. Each setter stores the value and then
 * calls MarkDirty with that property's own name, so every assignment is recorded per property. The
 * Type string is also the key that WebColumnExportingEventArgsDetailDescriptionMetadata uses for
 * the constructor delegate and the metadata map, so the two strings are kept identical.
 */
using System;
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public class WebColumnExportingEventArgsDetailDescription : WebBaseEventArgsDetailDescription
	{
		public override string Type
		{
			get { return "WebColumnExportingEventArgsDetail"; }
		}
		string _header;

		[ClientName(@"header")]
		public string Header
		{
			get
			{
				return _header;
			}
			set
			{
				_header = value;
				MarkDirty("Header");
			}
		}

		string _field;

		[ClientName(@"field")]
		public string Field
		{
			get
			{
				return _field;
			}
			set
			{
				_field = value;
				MarkDirty("Field");
			}
		}

		/// <summary>
		/// Stored as a double, in line with the "Number:double" type string the metadata records
		/// for ColumnIndex.
		/// </summary>
		double _columnIndex;

		[ClientName(@"columnIndex")]
		public double ColumnIndex
		{
			get
			{
				return _columnIndex;
			}
			set
			{
				_columnIndex = value;
				MarkDirty("ColumnIndex");
			}
		}

		bool _cancel;

		[ClientName(@"cancel")]
		public bool Cancel
		{
			get
			{
				return _cancel;
			}
			set
			{
				_cancel = value;
				MarkDirty("Cancel");
			}
		}

		bool _skipFormatter;

		[ClientName(@"skipFormatter")]
		public bool SkipFormatter
		{
			get
			{
				return _skipFormatter;
			}
			set
			{
				_skipFormatter = value;
				MarkDirty("SkipFormatter");
			}
		}

		/// <summary>
		/// Holds a reference to another description object. The metadata class types it as an
		/// exported grid directive and registers that directive's metadata along with this type's.
		/// </summary>
		WebGridBaseDirectiveDescription _grid;

		[ClientName(@"grid")]
		public WebGridBaseDirectiveDescription Grid
		{
			get
			{
				return _grid;
			}
			set
			{
				_grid = value;
				MarkDirty("Grid");
			}
		}


		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "ColumnExportingEventArgsDetail";
	}
}
