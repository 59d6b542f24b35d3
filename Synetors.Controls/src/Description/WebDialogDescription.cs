/*
 * Holds a dialog description's settings (four flags, a title, a return value and two event
 * references), each in a private field behind a property. Every setter writes its field first and
 * then passes the property's C# name to MarkDirty. Those names match the keys FillMetadata uses
 * for this type, while ClientName supplies the camel-case name used on the client side.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	partial class WebDialogDescription
	{	
		public WebDialogDescription()
		{
		}

		bool _keepOpenOnEscape;
		[ClientName("keepOpenOnEscape")]
		public bool KeepOpenOnEscape {
			get {
				return _keepOpenOnEscape;
			}
			set {
				_keepOpenOnEscape = value;
				MarkDirty("KeepOpenOnEscape");
			}
		}

		bool _closeOnOutsideClick;
		[ClientName("closeOnOutsideClick")]
		public bool CloseOnOutsideClick {
			get {
				return _closeOnOutsideClick;
			}
			set {
				_closeOnOutsideClick = value;
				MarkDirty("CloseOnOutsideClick");
			}
		}

		bool _hideDefaultAction;
		[ClientName("hideDefaultAction")]
		public bool HideDefaultAction {
			get {
				return _hideDefaultAction;
			}
			set {
				_hideDefaultAction = value;
				MarkDirty("HideDefaultAction");
			}
		}

		bool _open;
		[ClientName("open")]
		public bool Open {
			get {
				return _open;
			}
			set {
				_open = value;
				MarkDirty("Open");
			}
		}

		string _title;
		[ClientName("title")]
		public string Title {
			get {
				return _title;
			}
			set {
				_title = value;
				MarkDirty("Title");
			}
		}

		string _returnValue;
		[ClientName("returnValue")]
		public string ReturnValue {
			get {
				return _returnValue;
			}
			set {
				_returnValue = value;
				MarkDirty("ReturnValue");
			}
		}

		string _closing;
		/// <summary>
		/// Backed by _closing and sent as closingRef. NativeProperty appears only on the two event
		/// references, which the metadata maps to the closing and closed events.
		/// </summary>
		[ClientName("closingRef")]
		[NativeProperty]
		public string ClosingRef {
			get {
				return _closing;
			}
			set {
				_closing = value;
				MarkDirty("ClosingRef");
			}
		}

		string _closed;
		[ClientName("closedRef")]
		[NativeProperty]
		public string ClosedRef {
			get {
				return _closed;
			}
			set {
				_closed = value;
				MarkDirty("ClosedRef");
			}
		}
	}
}
