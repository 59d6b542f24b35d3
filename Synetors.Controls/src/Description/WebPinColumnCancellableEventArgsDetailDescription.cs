/*
 * Describes the detail of a cancellable column-pin event: the column, the index to insert at, the
 * pinned state and a cancel flag. Each setter stores its value and then calls MarkDirty with the
 * property name. That name is also the property's key in the metadata class.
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
	/// The description engine helper class for the [[WebPinColumnCancellableEventArgsDetail]].
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class WebPinColumnCancellableEventArgsDetailDescription : Description
	{
		WebColumnDescription _column;
		/// <summary>
		/// A double, matching the metadata's Number:double type; it is zero until set.
		/// </summary>
		double _insertAtIndex;
		bool _isPinned;
		/// <summary>
		/// Cancel is set like any other property, with the value stored and MarkDirty("Cancel")
		/// called; nothing here reads it.
		/// </summary>
		bool _cancel;

		public virtual String Type
		{
			get
			{
				return "WebPinColumnCancellableEventArgsDetail";
			}
		}
		/// <summary>
		/// Instantiates a new instance of the [[WebPinColumnCancellableEventArgsDetailDescription]] class.
		/// </summary>
		public WebPinColumnCancellableEventArgsDetailDescription () { }

		[DontObfuscate]
		static bool __marshalByValue = true;
		[DontObfuscate]
		static string __marshalByValueAlias = "PinColumnCancellableEventArgsDetail";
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

		[ClientName("cancel")]
		public Boolean Cancel
		{
			get { return _cancel; }
			set { _cancel = value; MarkDirty("Cancel"); }
		}
	}
}
