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
/// Web wrapper for ColumnVisibilityChangingEventArgsDetail type.
/// </summary>
[DontHide]
[DontObfuscate]
public class WebColumnVisibilityChangingEventArgsDetailDescription : Description
{
	
	/// <summary>
	/// Column is untyped, matching the "Unknown" metadata entry, and accepts any object including
	/// null.
	/// </summary>
	private object _column;
	private bool _newValue;
	/// <summary>
	/// All three fields keep their defaults (null, false, false) until set.
	/// </summary>
	private bool _cancel;
	#region Type
	/// <summary>
	/// Gets the string identifier of the type of object this instance describes.
	/// </summary>
	public virtual string Type
	{ 
		get
		{
			// Must stay equal to the key in
			// WebColumnVisibilityChangingEventArgsDetailDescriptionMetadata.Register.
			return "WebColumnVisibilityChangingEventArgsDetail";
		}
	}
	#endregion
	#region Constructor
	/// <summary>
	/// Constructs an instance of WebColumnVisibilityChangingEventArgsDetailDescription.
	/// </summary>
	public WebColumnVisibilityChangingEventArgsDetailDescription()
	{
	
	}
	#endregion

	#region Column
	/// <summary>
	/// Gets or sets the value of the Column property of WebColumnVisibilityChangingEventArgsDetailDescription.
	/// </summary>
	[ClientName("column")]
	public object Column
	{
		get
		{
			return this._column;
		}
		set
		{
			this._column = value;
			this.MarkDirty("Column");
		}
	}
	#endregion
	#region NewValue
	/// <summary>
	/// Gets or sets the value of the NewValue property of WebColumnVisibilityChangingEventArgsDetailDescription.
	/// </summary>
	[ClientName("newValue")]
	public bool NewValue
	{
		get
		{
			return this._newValue;
		}
		set
		{
			this._newValue = value;
			this.MarkDirty("NewValue");
		}
	}
	#endregion
	#region Cancel
	/// <summary>
	/// Gets or sets the value of the Cancel property of WebColumnVisibilityChangingEventArgsDetailDescription.
	/// </summary>
	[ClientName("cancel")]
	public bool Cancel
	{
		get
		{
			return this._cancel;
		}
		set
		{
			this._cancel = value;
			// Each setter passes a name equal to its metadata key. The mark is raised even when
			// the value does not change.
			this.MarkDirty("Cancel");
		}
	}
	#endregion
	#region Marshal By Value
	[DontObfuscate]
	private static bool __marshalByValue = true;
	#endregion

	#region Marshal By Value Alias
	/// <summary>
	/// Matches the __qualifiedNameTS value "ColumnVisibilityChangingEventArgsDetail".
	/// </summary>
	[DontObfuscate]
	private static string __marshalByValueAlias = "ColumnVisibilityChangingEventArgsDetail";
	#endregion
}
// endregion

}

#pragma warning restore 1591
