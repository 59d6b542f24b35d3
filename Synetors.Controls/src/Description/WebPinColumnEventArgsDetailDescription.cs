/*
 * Describes the detail of a column-pin event: the column, the insert index and the pinned state,
 * with no cancel flag. It derives from WebBaseEventArgsDetailDescription and overrides Type to
 * return its own registration name. Each setter stores its value and calls MarkDirty with the
 * property name.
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
	/// The description engine helper class for the [[WebPinColumnEventArgsDetail]].
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class WebPinColumnEventArgsDetailDescription : WebBaseEventArgsDetailDescription
	{
		WebColumnDescription _column;
		double _insertAtIndex;
		bool _isPinned;

		/// <summary>
		/// Overrides the base Type, so an instance of this class reports this name, not the base
		/// one.
		/// </summary>
		public override String Type
		{
			get
			{
				return "WebPinColumnEventArgsDetail";
			}
		}
		/// <summary>
		/// Instantiates a new instance of the [[WebPinColumnEventArgsDetailDescription]] class.
		/// </summary>
		public WebPinColumnEventArgsDetailDescription () { }

		/// <summary>
		/// Pairs with the __marshalByValue entry and the __qualifiedNameTS value in the metadata
		/// class.
		/// </summary>
		[DontObfuscate]
		static bool __marshalByValue = true;
		[DontObfuscate]
		static string __marshalByValueAlias = "PinColumnEventArgsDetail";
		[ClientName("column")]
		public WebColumnDescription Column
		{
			get { return _column; }
			set { _column = value; MarkDirty("Column"); }
		}

		[ClientName("insertAtIndex")]
		public Double InsertAtIndex
		{
			get { return _insertAtIndex; }
			set { _insertAtIndex = value; MarkDirty("InsertAtIndex"); }
		}

		[ClientName("isPinned")]
		public Boolean IsPinned
		{
			get { return _isPinned; }
			set { _isPinned = value; MarkDirty("IsPinned"); }
		}
	}
}
