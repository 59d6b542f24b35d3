/*
 * Holds a tooltip's settings and the names of its event handlers. Every setter stores the new
 * value and calls MarkDirty with the property's C# name, which is the key the metadata map uses
 * for that property's type. The four properties ending in "Ref" hold strings and carry
 * NativeProperty, and their client names also end in "Ref".
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Runtime.CompilerServices;

	[DontObfuscate()]
	[DontHide()]
	public
	class WebTooltipDescription : Description
	{
        
		public virtual string Type
		{
			get
			{
				return "WebTooltip";
			}
		}
        
        
 
		private bool _open;
	
		[ClientName("open")]
		
		public bool Open
		{
			get
			{
				return this._open;
			}
			set
			{
				this._open = value;
				MarkDirty("Open");
			}

		}
		
 
		private bool _withArrow;
	
		[ClientName("withArrow")]
		
		public bool WithArrow
		{
			get
			{
				return this._withArrow;
			}
			set
			{
				this._withArrow = value;
				MarkDirty("WithArrow");
			}

		}
		
 
		/// <summary>
		/// Offset, ShowDelay and HideDelay are doubles, matching the "Number:double" entries in the
		/// metadata; no range is enforced here.
		/// </summary>
		private double _offset;
	
		[ClientName("offset")]
		
		public double Offset
		{
			get
			{
				return this._offset;
			}
			set
			{
				this._offset = value;
				MarkDirty("Offset");
			}

		}
		
 
		/// <summary>
		/// Placement is kept as a plain string. The metadata lists twelve allowed names for it,
		/// from Top to LeftEnd, but the setter accepts any value.
		/// </summary>
		private string _placement;
	
		[ClientName("placement")]
		public string Placement
		{
			get
			{
				return this._placement;
			}
			set
			{
				this._placement = value;
				MarkDirty("Placement");
			}

		}
		
 
		private string _anchor;
	
		[ClientName("anchor")]
		
		public string Anchor
		{
			get
			{
				return this._anchor;
			}
			set
			{
				this._anchor = value;
				MarkDirty("Anchor");
			}

		}
		
 
		/// <summary>
		/// Show and hide triggers are stored as given, with no parsing.
		/// </summary>
		private string _showTriggers;
	
		[ClientName("showTriggers")]
		
		public string ShowTriggers
		{
			get
			{
				return this._showTriggers;
			}
			set
			{
				this._showTriggers = value;
				MarkDirty("ShowTriggers");
			}

		}
		
 
		private string _hideTriggers;
	
		[ClientName("hideTriggers")]
		
		public string HideTriggers
		{
			get
			{
				return this._hideTriggers;
			}
			set
			{
				this._hideTriggers = value;
				MarkDirty("HideTriggers");
			}

		}
		
 
		private double _showDelay;
	
		[ClientName("showDelay")]
		
		public double ShowDelay
		{
			get
			{
				return this._showDelay;
			}
			set
			{
				this._showDelay = value;
				MarkDirty("ShowDelay");
			}

		}
		
 
		private double _hideDelay;
	
		[ClientName("hideDelay")]
		
		public double HideDelay
		{
			get
			{
				return this._hideDelay;
			}
			set
			{
				this._hideDelay = value;
				MarkDirty("HideDelay");
			}

		}
		
 
		/// <summary>
		/// Message has no default and stays null until it is set.
		/// </summary>
		private string _message;
	
		[ClientName("message")]
		
		public string Message
		{
			get
			{
				return this._message;
			}
			set
			{
				this._message = value;
				MarkDirty("Message");
			}

		}
		
 
		/// <summary>
		/// Like the other flags, Sticky is false until it is set.
		/// </summary>
		private bool _sticky;
	
		[ClientName("sticky")]
		
		public bool Sticky
		{
			get
			{
				return this._sticky;
			}
			set
			{
				this._sticky = value;
				MarkDirty("Sticky");
			}

		}
		
 
		/// <summary>
		/// The backing field name drops the "Ref" suffix, but MarkDirty uses "OpeningRef", the name
		/// the metadata keys on.
		/// </summary>
		private string _opening;
	
		[ClientName("openingRef")]
		[NativeProperty()]
		public string OpeningRef
		{
			get
			{
				return this._opening;
			}
			set
			{
				this._opening = value;
				MarkDirty("OpeningRef");
			}

		}
		
 
		/// <summary>
		/// "OpenedRef" is both the dirty name and the metadata key; the backing field is _opened.
		/// </summary>
		private string _opened;
	
		[ClientName("openedRef")]
		[NativeProperty()]
		public string OpenedRef
		{
			get
			{
				return this._opened;
			}
			set
			{
				this._opened = value;
				MarkDirty("OpenedRef");
			}

		}
		
 
		private string _closing;
	
		[ClientName("closingRef")]
		[NativeProperty()]
		public string ClosingRef
		{
			get
			{
				return this._closing;
			}
			set
			{
				this._closing = value;
				MarkDirty("ClosingRef");
			}

		}
		
 
		private string _closed;
	
		[ClientName("closedRef")]
		[NativeProperty()]
		public string ClosedRef
		{
			get
			{
				return this._closed;
			}
			set
			{
				this._closed = value;
				MarkDirty("ClosedRef");
			}

		}
		
    
	}
}
