/*
 * Describes a pinning configuration with two string properties, Columns and Rows. Each setter
 * stores its value and then calls MarkDirty with the property name. Type returns the registration
 * name used by the metadata class.
 */
using System;
using System.Windows.Media.Animation;
using Synetors;
using Synetors.Shared;
using Synetors.Controls.Layouts;
using Synetors.Controls.Docks;
using Synetors.Controls.Menus;
using Synetors.Controls;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// The description engine helper class for the [[WebPinningConfig]].
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class WebPinningConfigDescription : Description
	{
		/// <summary>
		/// Both are plain strings and the setters accept any value. The metadata types them as
		/// ColumnPinningPosition and RowPinningPosition.
		/// </summary>
		string _columns;
		string _rows;

		public virtual String Type
		{
			get
			{
				return "WebPinningConfig";
			}
		}
		/// <summary>
		/// Instantiates a new instance of the [[WebPinningConfigDescription]] class.
		/// </summary>
		public WebPinningConfigDescription () { }

		/// <summary>
		/// The alias equals the __qualifiedNameTS value in the metadata class.
		/// </summary>
		[DontObfuscate]
		static bool __marshalByValue = true;
		[DontObfuscate]
		static string __marshalByValueAlias = "PinningConfig";
		[ClientName("columns")]
		public String Columns
		{
			get { return _columns; }
			set { _columns = value; MarkDirty("Columns"); }
		}

		[ClientName("rows")]
		public String Rows
		{
			get { return _rows; }
			set { _rows = value; MarkDirty("Rows"); }
		}
	}
}
