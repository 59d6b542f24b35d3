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
/// Web wrapper for ComboChangeEventArgsDetail type.
/// </summary>
[DontHide]
[DontObfuscate]
public class WebComboChangeEventArgsDetailDescription : Description
{
	
	/// <summary>
	/// All three fields are strings. The metadata maps the two Ref properties as data references
	/// and ChangeType as a named string union.
	/// </summary>
	private string _newValueRef;
	private string _itemsRef;
	private string _changeType;
	#region Type
	/// <summary>
	/// Gets the string identifier of the type of object this instance describes.
	/// </summary>
	public virtual string Type
	{ 
		get
		{
			// Must stay equal to the key in
			// WebComboChangeEventArgsDetailDescriptionMetadata.Register.
			return "WebComboChangeEventArgsDetail";
		}
	}
	#endregion
	#region Constructor
	/// <summary>
	/// Constructs an instance of WebComboChangeEventArgsDetailDescription.
	/// </summary>
	public WebComboChangeEventArgsDetailDescription()
	{
	
	}
	#endregion

	#region NewValueRef
	/// <summary>
	/// Gets or sets the value of the NewValueRef property of WebComboChangeEventArgsDetailDescription.
	/// </summary>
	[ClientName("newValueRef")]
	public string NewValueRef
	{
		get
		{
			return this._newValueRef;
		}
		set
		{
			this._newValueRef = value;
			// The names passed to MarkDirty match the metadata keys exactly, including the "Ref"
			// suffix.
			this.MarkDirty("NewValueRef");
		}
	}
	#endregion
	#region ItemsRef
	/// <summary>
	/// Gets or sets the value of the ItemsRef property of WebComboChangeEventArgsDetailDescription.
	/// </summary>
	[ClientName("itemsRef")]
	public string ItemsRef
	{
		get
		{
			return this._itemsRef;
		}
		set
		{
			this._itemsRef = value;
			this.MarkDirty("ItemsRef");
		}
	}
	#endregion
	#region ChangeType
	/// <summary>
	/// Gets or sets the value of the ChangeType property of WebComboChangeEventArgsDetailDescription.
	/// </summary>
	[ClientName("changeType")]
	public string ChangeType
	{
		get
		{
			return this._changeType;
		}
		set
		{
			this._changeType = value;
			// Any string is accepted; this setter does not check the value against the three names
			// listed in the metadata.
			this.MarkDirty("ChangeType");
		}
	}
	#endregion
	#region Marshal By Value
	[DontObfuscate]
	private static bool __marshalByValue = true;
	#endregion

	#region Marshal By Value Alias
	/// <summary>
	/// Matches the __qualifiedNameTS value "ComboChangeEventArgsDetail".
	/// </summary>
	[DontObfuscate]
	private static string __marshalByValueAlias = "ComboChangeEventArgsDetail";
	#endregion
}
// endregion

}

#pragma warning restore 1591
