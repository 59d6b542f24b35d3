using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Markup;
using System.Windows.Automation;
using Synetors;

#pragma warning disable 1591
namespace Synetors.Controls.Description
{
// region     Top Level Class    
/// <summary>
/// Web wrapper for ColumnVisibilityChangingEventArgs type.
/// </summary>
[DontHide]
[DontObfuscate]
public class WebColumnVisibilityChangingEventArgsDescription : Description
{
	
	/// <summary>
	/// Stays null until Detail is set; nothing in this class creates it.
	/// </summary>
	private WebColumnVisibilityChangingEventArgsDetailDescription _detail;
	#region Type
	/// <summary>
	/// Gets the string identifier of the type of object this instance describes.
	/// </summary>
	public virtual string Type
	{ 
		get
		{
			// Must stay equal to the key used in
			// WebColumnVisibilityChangingEventArgsDescriptionMetadata.Register.
			return "WebColumnVisibilityChangingEventArgs";
		}
	}
	#endregion
	#region Constructor
	/// <summary>
	/// Constructs an instance of WebColumnVisibilityChangingEventArgsDescription.
	/// </summary>
	public WebColumnVisibilityChangingEventArgsDescription()
	{
	
	}
	#endregion

	#region Detail
	/// <summary>
	/// Gets or sets the value of the Detail property of WebColumnVisibilityChangingEventArgsDescription.
	/// </summary>
	[ClientName("detail")]
	public WebColumnVisibilityChangingEventArgsDetailDescription Detail
	{
		get
		{
			return this._detail;
		}
		set
		{
			this._detail = value;
			// The name passed matches the "Detail" metadata key. It is marked on every set, even
			// when the same object is assigned again.
			this.MarkDirty("Detail");
		}
	}
	#endregion
	#region Marshal By Value
	[DontObfuscate]
	private static bool __marshalByValue = true;
	#endregion

	#region Marshal By Value Alias
	/// <summary>
	/// Matches the __qualifiedNameTS value "ColumnVisibilityChangingEventArgs" in the metadata
	/// class.
	/// </summary>
	[DontObfuscate]
	private static string __marshalByValueAlias = "ColumnVisibilityChangingEventArgs";
	#endregion
}
// endregion

}

#pragma warning restore 1591
