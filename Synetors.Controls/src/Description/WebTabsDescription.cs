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
	/// Tab strip holding a collection of tab descriptions together with its alignment and
	/// activation choices.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public  class WebTabsDescription : global::Synetors.Controls.Description.Description 
	{
		#region class WebTabsDescription
		/// <summary>
		/// Exposes the actual engine/runtime type used to rerpresent the object from this description.
		/// </summary>
		public virtual string Type
		{
			get { return "WebTabs"; }
		}
		#endregion
	public WebTabsDescription()
	{
	}

	private WebTabDescription[] _tabsCollection;

		/// <summary>
		/// Alignment and Activation are plain strings. The allowed names come from the
		/// Alignment@names and Activation@names metadata entries, and nothing here checks a value
		/// against them.
		/// </summary>
		private string _alignment;

		private string _activation;

		private string _change;

		/// <summary>
		/// Gets or sets the underlying `tabsCollection` property of the WebTabsDescription;
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("tabsCollection")]
		public WebTabDescription[] TabsCollection 
		{
			get
			{
				return _tabsCollection;
			}
			set
			{
				// Stored by reference. Adding to or editing the tabs in the array later does not
				// mark TabsCollection dirty.
				this._tabsCollection = value;
				this.MarkDirty("TabsCollection");
			}
		}
	
		/// <summary>
		/// Gets or sets the underlying `alignment` property of the WebTabsDescription;
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("alignment")]
		public string Alignment 
		{
			get
			{
				return _alignment;
			}
			set
			{
				this._alignment = value;
				this.MarkDirty("Alignment");
			}
		}
	
		/// <summary>
		/// Gets or sets the underlying `activation` property of the WebTabsDescription;
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("activation")]
		public string Activation 
		{
			get
			{
				return _activation;
			}
			set
			{
				this._activation = value;
				this.MarkDirty("Activation");
			}
		}
	
		/// <summary>
		/// Gets or sets a reference to the native event.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
		[System.Runtime.CompilerServices.ClientNameAttribute("changeRef")]
		public string ChangeRef 
		{
			// Backed by the field _change. The value is a string, not a delegate, and the metadata
			// ties it to the change event with TabComponentEventArgs.
			get
			{
				return _change;
			}
			set
			{
				this._change = value;
				this.MarkDirty("ChangeRef");
			}
		}
	}
}
