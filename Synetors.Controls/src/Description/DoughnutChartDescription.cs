/*
 * Holds the settings of a doughnut chart as properties, each backed by a private field. Every
 * setter stores the value and then passes the property's own C# name to MarkDirty, so changes are
 * reported by that name and not by the ClientName value. The Type string "DoughnutChart" is the
 * key DoughnutChartDescriptionMetadata uses to register this class's constructor and metadata. The
 * metadata keys there match the property names here.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
[DontHide()]
[DontObfuscate()]
public class DoughnutChartDescription: Description
{

	private string _background;
	/// <summary>
	/// Background has no ClientName attribute, unlike the properties below. Its metadata entry
	/// comes from RegisterOtherMetadata in the metadata class, not from FillMetadata.
	/// </summary>
	public  string Background
	{
		get
		{
			return _background;
		}
		set
		{
			_background = value;
			MarkDirty("Background");
		}
	}



	/// <summary>
	/// Virtual, so a subclass can report its own type key. If this string is changed, it will no
	/// longer match the "DoughnutChart" key used at registration.
	/// </summary>
	public virtual string Type
	{
		get
		{
			return "DoughnutChart";
		}
	}
	
	public 	DoughnutChartDescription()
	{
	}	
	
	private bool _allowSliceSelection;
	[ClientName("allowSliceSelection")]
	public  bool AllowSliceSelection
	{
		get
		{
			return _allowSliceSelection;
		}
		set
		{
			_allowSliceSelection = value;
			MarkDirty("AllowSliceSelection");
		}
	}


	private bool _isSurfaceInteractionDisabled;
	[ClientName("isSurfaceInteractionDisabled")]
	public  bool IsSurfaceInteractionDisabled
	{
		get
		{
			return _isSurfaceInteractionDisabled;
		}
		set
		{
			_isSurfaceInteractionDisabled = value;
			MarkDirty("IsSurfaceInteractionDisabled");
		}
	}


	private bool _allowSliceExplosion;
	[ClientName("allowSliceExplosion")]
	public  bool AllowSliceExplosion
	{
		get
		{
			return _allowSliceExplosion;
		}
		set
		{
			_allowSliceExplosion = value;
			MarkDirty("AllowSliceExplosion");
		}
	}


	/// <summary>
	/// The setter stores the array reference as given. Changing its elements later does not go
	/// through this setter, so MarkDirty is not called; assign a new array to have the change
	/// marked.
	/// </summary>
	private RingSeriesBaseDescription[] _series;
	[ClientName("series")]
	public  RingSeriesBaseDescription[] Series
	{
		get
		{
			return _series;
		}
		set
		{
			_series = value;
			MarkDirty("Series");
		}
	}


	private double _innerExtent;
	[ClientName("innerExtent")]
	public  double InnerExtent
	{
		get
		{
			return _innerExtent;
		}
		set
		{
			_innerExtent = value;
			MarkDirty("InnerExtent");
		}
	}


	private string _selectedSliceFill;
	[ClientName("selectedSliceFill")]
	public  string SelectedSliceFill
	{
		get
		{
			return _selectedSliceFill;
		}
		set
		{
			_selectedSliceFill = value;
			MarkDirty("SelectedSliceFill");
		}
	}


	private string _selectedSliceStroke;
	[ClientName("selectedSliceStroke")]
	public  string SelectedSliceStroke
	{
		get
		{
			return _selectedSliceStroke;
		}
		set
		{
			_selectedSliceStroke = value;
			MarkDirty("SelectedSliceStroke");
		}
	}


	private double _selectedSliceStrokeThickness;
	[ClientName("selectedSliceStrokeThickness")]
	public  double SelectedSliceStrokeThickness
	{
		get
		{
			return _selectedSliceStrokeThickness;
		}
		set
		{
			_selectedSliceStrokeThickness = value;
			MarkDirty("SelectedSliceStrokeThickness");
		}
	}


	private double _selectedSliceOpacity;
	[ClientName("selectedSliceOpacity")]
	public  double SelectedSliceOpacity
	{
		get
		{
			return _selectedSliceOpacity;
		}
		set
		{
			_selectedSliceOpacity = value;
			MarkDirty("SelectedSliceOpacity");
		}
	}


	private double _pixelScalingRatio;
	[ClientName("pixelScalingRatio")]
	public  double PixelScalingRatio
	{
		get
		{
			return _pixelScalingRatio;
		}
		set
		{
			_pixelScalingRatio = value;
			MarkDirty("PixelScalingRatio");
		}
	}


	private double _actualPixelScalingRatio;
	[ClientName("actualPixelScalingRatio")]
	public  double ActualPixelScalingRatio
	{
		get
		{
			return _actualPixelScalingRatio;
		}
		set
		{
			_actualPixelScalingRatio = value;
			MarkDirty("ActualPixelScalingRatio");
		}
	}


	private string _sliceClick;
	/// <summary>
	/// The field name lacks the Ref suffix. The metadata entry for SliceClickRef names the client
	/// event sliceClick and gives SliceClickEventArgs as its argument type.
	/// </summary>
	[NativeProperty]
	[ClientName("sliceClickRef")]
	public  string SliceClickRef
	{
		get
		{
			return _sliceClick;
		}
		set
		{
			_sliceClick = value;
			MarkDirty("SliceClickRef");
		}
	}


	private string _holeDimensionsChanged;
	[NativeProperty]
	[ClientName("holeDimensionsChangedRef")]
	public  string HoleDimensionsChangedRef
	{
		get
		{
			return _holeDimensionsChanged;
		}
		set
		{
			_holeDimensionsChanged = value;
			MarkDirty("HoleDimensionsChangedRef");
		}
	}

}

}
