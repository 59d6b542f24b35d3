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
/// Web wrapper for ComponentArrayDataValueChangedEventArgs type.
/// </summary>
[DontHide]
[DontObfuscate]
public class WebComponentArrayDataValueChangedEventArgsDescription : Description
{
	
	/// <summary>
	/// The array is stored as given, not copied, so later changes to its elements are never marked
	/// dirty here.
	/// </summary>
	private object[] _detail;
	#region Type
	/// <summary>
	/// Gets the string identifier of the type of object this instance describes.
	/// </summary>
	public virtual string Type
	{ 
		get
		{
			return "WebComponentArrayDataValueChangedEventArgs";
		}
	}
	#endregion
	#region Constructor
	/// <summary>
	/// Constructs an instance of WebComponentArrayDataValueChangedEventArgsDescription.
	/// </summary>
	public WebComponentArrayDataValueChangedEventArgsDescription()
	{
	
	}
	#endregion

	#region Detail
	/// <summary>
	/// Gets or sets the value of the Detail property of WebComponentArrayDataValueChangedEventArgsDescription.
	/// </summary>
	[ClientName("detail")]
	public object[] Detail
	{
		get
		{
			return this._detail;
		}
		set
		{
			this._detail = value;
			// The mark is raised on every set, including null.
			this.MarkDirty("Detail");
		}
	}
	#endregion
}
// endregion

}

#pragma warning restore 1591
