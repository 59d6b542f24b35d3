/*
 * Describes a tab-header connection event argument as a settable object whose only data is Detail,
 * a WebTabHeaderConnectionEventArgsDetailDescription. Setting Detail stores the reference and
 * reports the change to the base Description through MarkDirty.
 */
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

	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public  class WebTabHeaderConnectionEventArgsDescription : global::Synetors.Controls.Description.Description 
	{
		#region class WebTabHeaderConnectionEventArgsDescription
		/// <summary>
		/// Exposes the actual engine/runtime type used to rerpresent the object from this description.
		/// </summary>
		public virtual string Type
		{
			// This is the same name under which the metadata file registers the factory for this
			// class.
			get { return "WebTabHeaderConnectionEventArgs"; }
		}
		#endregion
	public WebTabHeaderConnectionEventArgsDescription()
	{
	}

	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	private static bool __marshalByValue = true;

	/// <summary>
	/// The alias TabHeaderConnectionEventArgs is the same name the metadata table gives under
	/// __qualifiedNameTS.
	/// </summary>
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	private static string __marshalByValueAlias = "TabHeaderConnectionEventArgs";

		private WebTabHeaderConnectionEventArgsDetailDescription _detail;

		/// <summary>
		/// Gets or sets the underlying `detail` property of the WebTabHeaderConnectionEventArgsDescription;
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("detail")]
		public WebTabHeaderConnectionEventArgsDetailDescription Detail 
		{
			get
			{
				return _detail;
			}
			set
			{
				this._detail = value;
				// MarkDirty receives the C# property name Detail, not the client name detail, and
				// runs on every set, including a set to null or to the same object.
				this.MarkDirty("Detail");
			}
		}
	}
}
