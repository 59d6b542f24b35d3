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
	/// Event arguments whose Detail carries a tab description.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public  class WebTabComponentEventArgsDescription : global::Synetors.Controls.Description.Description 
	{
		#region class WebTabComponentEventArgsDescription
		/// <summary>
		/// Exposes the actual engine/runtime type used to rerpresent the object from this description.
		/// </summary>
		public virtual string Type
		{
			get { return "WebTabComponentEventArgs"; }
		}
		#endregion
	public WebTabComponentEventArgsDescription()
	{
	}

	/// <summary>
	/// Sits beside the __marshalByValue key in this type's metadata.
	/// </summary>
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	private static bool __marshalByValue = true;

	/// <summary>
	/// The alias equals the __qualifiedNameTS value in this type's metadata.
	/// </summary>
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	private static string __marshalByValueAlias = "TabComponentEventArgs";

		private WebTabDescription _detail;

		/// <summary>
		/// Gets or sets the underlying `detail` property of the WebTabComponentEventArgsDescription;
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("detail")]
		public WebTabDescription Detail 
		{
			get
			{
				return _detail;
			}
			set
			{
				// Stored by reference. Later edits inside the tab description do not mark this
				// object dirty.
				this._detail = value;
				this.MarkDirty("Detail");
			}
		}
	}
}
