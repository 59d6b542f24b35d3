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
	/// Property bag for a single tab. Each setter passes its property name to MarkDirty.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public  class WebTabDescription : global::Synetors.Controls.Description.Description 
	{
		#region class WebTabDescription
		/// <summary>
		/// Exposes the actual engine/runtime type used to rerpresent the object from this description.
		/// </summary>
		public virtual string Type
		{
			// Must match "WebTab", the name WebTabDescriptionMetadata registers the factory and
			// metadata under.
			get { return "WebTab"; }
		}
		#endregion
	public WebTabDescription()
	{
	}

	private String _label;

		private bool _selected;

		private bool _disabled;

		/// <summary>
		/// Gets or sets the underlying `label` property of the WebTabDescription;
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("label")]
		public String Label 
		{
			get
			{
				return _label;
			}
			set
			{
				// Stored and marked dirty on every set, even when the value is unchanged or null.
				this._label = value;
				this.MarkDirty("Label");
			}
		}
	
		/// <summary>
		/// Gets or sets the underlying `selected` property of the WebTabDescription;
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("selected")]
		public bool Selected 
		{
			get
			{
				return _selected;
			}
			set
			{
				this._selected = value;
				this.MarkDirty("Selected");
			}
		}
	
		/// <summary>
		/// Gets or sets the underlying `disabled` property of the WebTabDescription;
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("disabled")]
		public bool Disabled 
		{
			get
			{
				return _disabled;
			}
			set
			{
				this._disabled = value;
				this.MarkDirty("Disabled");
			}
		}
	}
}
