namespace Synetors.Controls.Description
{
	using System;
	using System.Linq;
	using Synetors;
	using Synetors.Windows.Controls;
	using System.Windows;
	using System.ComponentModel;
	using System.Windows.Media.Animation;
	using System.Dynamic;
	using System.Linq.Expressions;
	using Synetors.Windows.Helpers;

	/// <summary>
	/// Tab group pane that adds its own settings to the ones inherited from
	/// WebDockManagerPaneDescription.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public  class WebTabGroupPaneDescription : global::Synetors.Controls.Description.WebDockManagerPaneDescription 
	{
		#region class WebTabGroupPaneDescription
		/// <summary>
		/// Exposes the actual engine/runtime type used to rerpresent the object from this description.
		/// </summary>
		public override string Type
		{
			// Overrides the base Type so that the factory key "WebTabGroupPane" is reported
			// instead of the base one.
			get { return "WebTabGroupPane"; }
		}
		#endregion
	public WebTabGroupPaneDescription()
	{
	}

	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	private static bool __marshalByValue = true;

	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	private static string __marshalByValueAlias = "TabGroupPane";

		private String _id;

		private String _paneType;

		private WebContentPaneDescription[] _panes;

		private double _size;

		/// <summary>
		/// Kept as a double to match "Number:double" in the metadata. Nothing rounds or
		/// range-checks it, so fractional or negative values are stored as given.
		/// </summary>
		private double _selectedIndex;

		private bool _allowEmpty;

		private bool _isMaximized;

		private double _minResizeWidth;

		private double _minResizeHeight;

		/// <summary>
		/// Gets or sets the underlying `id` property of the WebTabGroupPaneDescription;
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("id")]
		public String Id 
		{
			get
			{
				return _id;
			}
			set
			{
				this._id = value;
				// Every setter in this class marks dirty unconditionally, including when the new
				// value equals the old one.
				this.MarkDirty("Id");
			}
		}
	
		/// <summary>
		/// Gets or sets the underlying `paneType` property of the WebTabGroupPaneDescription;
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("paneType")]
		public String PaneType 
		{
			get
			{
				return _paneType;
			}
			set
			{
				this._paneType = value;
				this.MarkDirty("PaneType");
			}
		}
	
		/// <summary>
		/// Gets or sets the underlying `panes` property of the WebTabGroupPaneDescription;
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("panes")]
		public WebContentPaneDescription[] Panes 
		{
			get
			{
				return _panes;
			}
			set
			{
				// The array is stored by reference, not copied. Changing its elements afterwards
				// does not call MarkDirty, so assign a new array to record a change.
				this._panes = value;
				this.MarkDirty("Panes");
			}
		}
	
		/// <summary>
		/// Gets or sets the underlying `size` property of the WebTabGroupPaneDescription;
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("size")]
		public double Size 
		{
			get
			{
				return _size;
			}
			set
			{
				// Nothing validates the double settings: zero, negative, NaN and infinity are all
				// stored as given.
				this._size = value;
				this.MarkDirty("Size");
			}
		}
	
		/// <summary>
		/// Gets or sets the underlying `selectedIndex` property of the WebTabGroupPaneDescription;
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("selectedIndex")]
		public double SelectedIndex 
		{
			get
			{
				return _selectedIndex;
			}
			set
			{
				this._selectedIndex = value;
				this.MarkDirty("SelectedIndex");
			}
		}
	
		/// <summary>
		/// Gets or sets the underlying `allowEmpty` property of the WebTabGroupPaneDescription;
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("allowEmpty")]
		public bool AllowEmpty 
		{
			get
			{
				return _allowEmpty;
			}
			set
			{
				this._allowEmpty = value;
				this.MarkDirty("AllowEmpty");
			}
		}
	
		/// <summary>
		/// Gets or sets the underlying `isMaximized` property of the WebTabGroupPaneDescription;
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("isMaximized")]
		public bool IsMaximized 
		{
			get
			{
				return _isMaximized;
			}
			set
			{
				this._isMaximized = value;
				this.MarkDirty("IsMaximized");
			}
		}
	
		/// <summary>
		/// Gets or sets the underlying `minResizeWidth` property of the WebTabGroupPaneDescription;
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("minResizeWidth")]
		public double MinResizeWidth 
		{
			get
			{
				return _minResizeWidth;
			}
			set
			{
				// MinResizeWidth and MinResizeHeight are independent, and nothing here ties them
				// to Size.
				this._minResizeWidth = value;
				this.MarkDirty("MinResizeWidth");
			}
		}
	
		/// <summary>
		/// Gets or sets the underlying `minResizeHeight` property of the WebTabGroupPaneDescription;
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("minResizeHeight")]
		public double MinResizeHeight 
		{
			get
			{
				return _minResizeHeight;
			}
			set
			{
				this._minResizeHeight = value;
				this.MarkDirty("MinResizeHeight");
			}
		}
	}
}
