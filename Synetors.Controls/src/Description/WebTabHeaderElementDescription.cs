/*
 * Describes a tab header element as an object carrying one reference, DragService, to a
 * WebDragServiceDescription. The setter stores the reference and passes the name DragService to
 * MarkDirty on the base Description.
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
	public  class WebTabHeaderElementDescription : global::Synetors.Controls.Description.Description 
	{
		#region class WebTabHeaderElementDescription
		/// <summary>
		/// Exposes the actual engine/runtime type used to rerpresent the object from this description.
		/// </summary>
		public virtual string Type
		{
			// Matches the name under which WebTabHeaderElementDescriptionMetadata registers the
			// factory for this class.
			get { return "WebTabHeaderElement"; }
		}
		#endregion
	public WebTabHeaderElementDescription()
	{
	}

	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	private static bool __marshalByValue = true;

	/// <summary>
	/// The alias TabHeaderElement matches the __qualifiedNameTS value in this type's metadata
	/// table.
	/// </summary>
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	private static string __marshalByValueAlias = "TabHeaderElement";

		private WebDragServiceDescription _dragService;

		/// <summary>
		/// Gets or sets the underlying `dragService` property of the WebTabHeaderElementDescription;
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dragService")]
		public WebDragServiceDescription DragService 
		{
			get
			{
				return _dragService;
			}
			set
			{
				this._dragService = value;
				// Called on every set, with no comparison against the old value.
				this.MarkDirty("DragService");
			}
		}
	}
}
