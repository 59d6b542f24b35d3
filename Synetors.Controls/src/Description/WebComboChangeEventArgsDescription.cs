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
/// Web wrapper for ComboChangeEventArgs type.
/// </summary>
[DontHide]
[DontObfuscate]
public class WebComboChangeEventArgsDescription : Description
{
	
	/// <summary>
	/// Stays null until Detail is set.
	/// </summary>
	private WebComboChangeEventArgsDetailDescription _detail;
	#region Type
	/// <summary>
	/// Gets the string identifier of the type of object this instance describes.
	/// </summary>
	public virtual string Type
	{ 
		get
		{
			// Must stay equal to the key in WebComboChangeEventArgsDescriptionMetadata.Register.
			return "WebComboChangeEventArgs";
		}
	}
	#endregion
	#region Constructor
	/// <summary>
	/// Constructs an instance of WebComboChangeEventArgsDescription.
	/// </summary>
	public WebComboChangeEventArgsDescription()
	{
	
	}
	#endregion

	#region Detail
	/// <summary>
	/// Gets or sets the value of the Detail property of WebComboChangeEventArgsDescription.
	/// </summary>
	[ClientName("detail")]
	public WebComboChangeEventArgsDetailDescription Detail
	{
		get
		{
			return this._detail;
		}
		set
		{
			this._detail = value;
			// The name matches the "Detail" metadata key and is marked on every set.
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
	/// Matches the __qualifiedNameTS value "ComboChangeEventArgs" in the metadata class.
	/// </summary>
	[DontObfuscate]
	private static string __marshalByValueAlias = "ComboChangeEventArgs";
	#endregion
}
// endregion

}

#pragma warning restore 1591
