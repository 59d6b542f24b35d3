/*
 * Holds legend settings, adding size, orientation and text properties to LegendBaseDescription.
 * Each setter stores the value and passes the property name to MarkDirty. Type reports "Legend",
 * the key under which LegendDescriptionMetadata registers the constructor and metadata.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
[DontHide()]
[DontObfuscate()]
public class LegendDescription: LegendBaseDescription
{

	private string _width;
	/// <summary>
	/// Width and Height carry no ClientName attribute. Their metadata entries are set in
	/// LegendDescriptionMetadata.RegisterOtherMetadata.
	/// </summary>
	public  string Width
	{
		get
		{
			return _width;
		}
		set
		{
			_width = value;
			MarkDirty("Width");
		}
	}



	private string _height;
	public  string Height
	{
		get
		{
			return _height;
		}
		set
		{
			_height = value;
			MarkDirty("Height");
		}
	}



	public override string Type
	{
		get
		{
			return "Legend";
		}
	}
	
	public 	LegendDescription()
	{
	}	
	
	private string _orientation;
	[ClientName("orientation")]
	public  string Orientation
	{
		get
		{
			return _orientation;
		}
		set
		{
			_orientation = value;
			MarkDirty("Orientation");
		}
	}


	private string _textColor;
	[ClientName("textColor")]
	public  string TextColor
	{
		get
		{
			return _textColor;
		}
		set
		{
			_textColor = value;
			MarkDirty("TextColor");
		}
	}


	private string _textStyle;
	[ClientName("textStyle")]
	public  string TextStyle
	{
		get
		{
			return _textStyle;
		}
		set
		{
			_textStyle = value;
			MarkDirty("TextStyle");
		}
	}

}

}
