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
	/// Detail payload that pairs a content pane with a tab header element.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public  class WebTabHeaderConnectionEventArgsDetailDescription : global::Synetors.Controls.Description.Description 
	{
		#region class WebTabHeaderConnectionEventArgsDetailDescription
		/// <summary>
		/// Exposes the actual engine/runtime type used to rerpresent the object from this description.
		/// </summary>
		public virtual string Type
		{
			get { return "WebTabHeaderConnectionEventArgsDetail"; }
		}
		#endregion
	public WebTabHeaderConnectionEventArgsDetailDescription()
	{
	}

	/// <summary>
	/// The alias equals the __qualifiedNameTS value in this type's metadata,
	/// "TabHeaderConnectionEventArgsDetail".
	/// </summary>
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	private static bool __marshalByValue = true;

	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	private static string __marshalByValueAlias = "TabHeaderConnectionEventArgsDetail";

		/// <summary>
		/// Both fields are plain references. Null is accepted, and the setter still marks the
		/// property dirty.
		/// </summary>
		private WebContentPaneDescription _pane;

		private WebTabHeaderElementDescription _element;

		/// <summary>
		/// Gets or sets the underlying `pane` property of the WebTabHeaderConnectionEventArgsDetailDescription;
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("pane")]
		public WebContentPaneDescription Pane 
		{
			get
			{
				return _pane;
			}
			set
			{
				this._pane = value;
				this.MarkDirty("Pane");
			}
		}
	
		/// <summary>
		/// Gets or sets the underlying `element` property of the WebTabHeaderConnectionEventArgsDetailDescription;
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("element")]
		public WebTabHeaderElementDescription Element 
		{
			get
			{
				return _element;
			}
			set
			{
				this._element = value;
				this.MarkDirty("Element");
			}
		}
	}
}
