using System.Windows.Resources;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Automation.Peers;
using System.Windows.Media.Media3D;
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using System.Windows.Automation;
using System.Windows.Ink;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Interop;
using Synetors.Shared;
using Synetors;
using Synetors.Controls.Description;
namespace Synetors.Controls.Description
{
/// <summary>The purpose of this class is to create metadata from the ColorEditorPanelSelectedValueChangedEventArgs class.</summary>
public class ColorEditorPanelSelectedValueChangedEventArgsDescriptionMetadata
{
	/// <summary>
	/// The metadata dictionary is built once per process and shared by every context; the same
	/// instance is handed to HasMetadata, MarkSeen and Register, so it must not be replaced after
	/// first fill.
	/// </summary>
	private static Dictionary<string, string> _metadata;
	static private void EnsureMetadata(TypeDescriptionContext context)
	{
		if (ColorEditorPanelSelectedValueChangedEventArgsDescriptionMetadata._metadata == null)
		{
			ColorEditorPanelSelectedValueChangedEventArgsDescriptionMetadata._metadata = new Dictionary<string, string>();
			ColorEditorPanelSelectedValueChangedEventArgsDescriptionMetadata.FillMetadata(ColorEditorPanelSelectedValueChangedEventArgsDescriptionMetadata._metadata);
		}
		// A context that already holds this dictionary has been through this type, so the method
		// returns before marking it again; this stops repeat or circular registration within one
		// context.
		if (context.HasMetadata(ColorEditorPanelSelectedValueChangedEventArgsDescriptionMetadata._metadata))
		{
			return;
		}
		context.MarkSeen(ColorEditorPanelSelectedValueChangedEventArgsDescriptionMetadata._metadata);
	}
	/// <summary>Sets the metadata for this type.</summary>
	/// <param name="metadata">The dictionary into which the metadata will be filled.</param>
	internal static void FillMetadata(Dictionary<string, string> metadata)
	{
		metadata["OldValue"] = "Brush";
		metadata["NewValue"] = "Brush";
	}
	/// <summary>Registers the description constructor for ColorEditorPanelSelectedValueChangedEventArgs..</summary>
	/// <param name="context">The context in which to register the component.</param>
	/// <remarks>This method registers the setter of the ColorEditorPanelSelectedValueChangedEventArgs component, enabling server-side creation.</remarks>
	static public void Register(TypeDescriptionContext context)
	{
		// Metadata must exist before Register below reads _metadata; calling Register first would
		// pass null on the first use of this type.
		ColorEditorPanelSelectedValueChangedEventArgsDescriptionMetadata.EnsureMetadata(context);
		context.RegisterDescriptionConstructor("ColorEditorPanelSelectedValueChangedEventArgs", () => { return new ColorEditorPanelSelectedValueChangedEventArgsDescription(); });
		context.Register("ColorEditorPanelSelectedValueChangedEventArgs", ColorEditorPanelSelectedValueChangedEventArgsDescriptionMetadata._metadata);
	}
}
/// <summary>The purpose of the ColumnChooserDescription is to emit CreateColumnChooser commands to be executed by the client object model.</summary>
[DontHide]
[DontObfuscate]
public class ColumnChooserDescription : Description
{
	private string _targetGridRef;
	private string _title;
	private string _titleFontFamily;
	private double _titleFontSize;
	private string _titleFontStyle;
	private string _titleFontWeight;
	private string _titleColor;
	private string _filterPlaceholderText;
	private string _baseTheme;
	private string _density;
	private string _backgroundColor;
	/// <summary>Gets the type of the component.</summary>
	public virtual string Type
	{
		get { return "ColumnChooser"; }
	}
	/// <summary>Initializes a new instance of the ColumnChooserDescription class.</summary>
	public ColumnChooserDescription()
	{
	}
	/// <summary>Gets or sets the TargetGridRef value.</summary>
	[ClientName("targetGridRef")]
	public string TargetGridRef
	{
		get { return  this._targetGridRef; }
		set
		{
			this._targetGridRef = value;
			this.MarkDirty("TargetGridRef");
		}
	}
	/// <summary>Gets or sets the Title value.</summary>
	[ClientName("title")]
	public string Title
	{
		get { return  this._title; }
		set
		{
			this._title = value;
			this.MarkDirty("Title");
		}
	}
	/// <summary>Gets or sets the TitleFontFamily value.</summary>
	[NativeProperty]
	[ClientName("titleFontFamily")]
	public string TitleFontFamily
	{
		get { return  this._titleFontFamily; }
		set
		{
			this._titleFontFamily = value;
			this.MarkDirty("TitleFontFamily");
		}
	}
	/// <summary>Gets or sets the TitleFontSize value.</summary>
	[NativeProperty]
	[ClientName("titleFontSize")]
	public double TitleFontSize
	{
		get { return  this._titleFontSize; }
		set
		{
			this._titleFontSize = value;
			this.MarkDirty("TitleFontSize");
		}
	}
	/// <summary>Gets or sets the TitleFontStyle value.</summary>
	[NativeProperty]
	[ClientName("titleFontStyle")]
	public string TitleFontStyle
	{
		get { return  this._titleFontStyle; }
		set
		{
			this._titleFontStyle = value;
			this.MarkDirty("TitleFontStyle");
		}
	}
	/// <summary>Gets or sets the TitleFontWeight value.</summary>
	[NativeProperty]
	[ClientName("titleFontWeight")]
	public string TitleFontWeight
	{
		get { return  this._titleFontWeight; }
		set
		{
			this._titleFontWeight = value;
			this.MarkDirty("TitleFontWeight");
		}
	}
	/// <summary>Gets or sets the TitleColor value.</summary>
	[ClientName("titleColor")]
	public string TitleColor
	{
		get { return  this._titleColor; }
		set
		{
			this._titleColor = value;
			this.MarkDirty("TitleColor");
		}
	}
	/// <summary>Gets or sets the FilterPlaceholderText value.</summary>
	[ClientName("filterPlaceholderText")]
	public string FilterPlaceholderText
	{
		get { return  this._filterPlaceholderText; }
		set
		{
			this._filterPlaceholderText = value;
			this.MarkDirty("FilterPlaceholderText");
		}
	}
	/// <summary>Gets or sets the BaseTheme value.</summary>
	[ClientName("baseTheme")]
	public string BaseTheme
	{
		get { return  this._baseTheme; }
		set
		{
			this._baseTheme = value;
			this.MarkDirty("BaseTheme");
		}
	}
	/// <summary>Gets or sets the Density value.</summary>
	[ClientName("density")]
	public string Density
	{
		get { return  this._density; }
		set
		{
			this._density = value;
			this.MarkDirty("Density");
		}
	}
	/// <summary>Gets or sets the BackgroundColor value.</summary>
	[ClientName("backgroundColor")]
	public string BackgroundColor
	{
		get { return  this._backgroundColor; }
		set
		{
			this._backgroundColor = value;
			this.MarkDirty("BackgroundColor");
		}
	}
}
/// <summary>The purpose of this class is to create metadata from the ColumnChooser class.</summary>
public class ColumnChooserDescriptionMetadata
{
	private static Dictionary<string, string> _metadata;
	static private void EnsureMetadata(TypeDescriptionContext context)
	{
		if (ColumnChooserDescriptionMetadata._metadata == null)
		{
			ColumnChooserDescriptionMetadata._metadata = new Dictionary<string, string>();
			ColumnChooserDescriptionMetadata.FillMetadata(ColumnChooserDescriptionMetadata._metadata);
		}
		if (context.HasMetadata(ColumnChooserDescriptionMetadata._metadata))
		{
			return;
		}
		context.MarkSeen(ColumnChooserDescriptionMetadata._metadata);
	}
	/// <summary>Sets the metadata for this type.</summary>
	/// <param name="metadata">The dictionary into which the metadata will be filled.</param>
	internal static void FillMetadata(Dictionary<string, string> metadata)
	{
		// The parenthesised prefix maps the property to per-platform names; here the w and p
		// targets read it as TargetGrid, and the value is a data reference resolved to an object
		// rather than a plain string.
		metadata["TargetGridRef"] = "(w:TargetGrid,p:TargetGrid)DataRef::object";
		metadata["Title"] = "String";
		// Each platform key can name a different target and transform; the s and web targets route
		// the family into a TitleStyle object through FontFamilyTransform, while xam and wf set
		// TitleFontFamily directly.
		metadata["TitleFontFamily"] = "(w:TitleFontFamily/FontFamilyTransform,s:TitleStyle/FontFamilyTransform,xam:TitleFontFamily,wf:TitleFontFamily,web:titleStyle/FontFamilyTransform)String";
		metadata["TitleFontSize"] = "(w:TitleFontSize,s:TitleStyle/FontSizeTransform,xam:TitleFontSize,wf:TitleFontSize,web:titleStyle/FontSizeTransform)Number:double";
		// The wf target folds style and weight into one TitleTextStyle, so TitleFontStyle and
		// TitleFontWeight both write there; changing one entry's target without the other splits
		// them.
		metadata["TitleFontStyle"] = "(w:TitleFontStyle/FontStyleTransform,p:TitleFontStyle/FontStyleTransform,wf:TitleTextStyle/FontStyleTransform,s:TitleStyle/FontStyleTransform,web:titleStyle/FontStyleTransform)String";
		metadata["TitleFontWeight"] = "(w:TitleFontWeight/FontWeightTransform,p:TitleFontWeight/FontWeightTransform,wf:TitleTextStyle/FontWeightTransform,s:TitleStyle/FontWeightTransform,web:titleStyle/FontWeightTransform)String";
		metadata["TitleColor"] = "Brush";
		metadata["FilterPlaceholderText"] = "String";
		// BaseTheme is stored as a string on the description, and the metadata declares it as the
		// exported BaseControlTheme enum so the client converts it by name.
		metadata["BaseTheme"] = "ExportedType:string:BaseControlTheme";
		// The @names entry lists the accepted enum member names separated by semicolons; a value
		// outside this list has no matching member on the client.
		metadata["BaseTheme@names"] = "Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;RevealDark";
		metadata["Density"] = "ExportedType:string:ControlDisplayDensity";
		// Density values must match one of these five names exactly, spelling included, since the
		// string is matched against the enum member names.
		metadata["Density@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
		metadata["BackgroundColor"] = "Brush";
	}
	/// <summary>Registers the description constructor for ColumnChooser..</summary>
	/// <param name="context">The context in which to register the component.</param>
	/// <remarks>This method registers the setter of the ColumnChooser component, enabling server-side creation.</remarks>
	static public void Register(TypeDescriptionContext context)
	{
		ColumnChooserDescriptionMetadata.EnsureMetadata(context);
		// The constructor is registered under the same name that Type returns, "ColumnChooser"; if
		// the two differ, a description created by name reports a type that no constructor is
		// registered for.
		context.RegisterDescriptionConstructor("ColumnChooser", () => { return new ColumnChooserDescription(); });
		context.Register("ColumnChooser", ColumnChooserDescriptionMetadata._metadata);
	}
}
/// <summary>The purpose of this class is to encapsulate all dependencies of the ColumnChooserDescription so that it can be described in a single Register.</summary>
[SwiftExposedToObjC]
[DontObfuscate]
public class ColumnChooserDescriptionModule
{
	/// <summary>Registers the types and description constructors for the sub-components of ColumnChooserDescription.</summary>
	/// <param name="context">The context in which to register the type.</param>
	static public void Register(TypeDescriptionContext context)
	{
		// Sub-component modules are registered before the chooser's own metadata so the checkbox
		// list and button types are known to the context when the chooser is described.
		CheckboxListDescriptionModule.Register(context);
		ButtonDescriptionModule.Register(context);
		ColumnChooserDescriptionMetadata.Register(context);
	}
}
/// <summary>The purpose of the ColumnCustomFilterConditionDescription is to emit CreateColumnCustomFilterCondition commands to be executed by the client object model.</summary>
[DontHide]
[DontObfuscate]
public class ColumnCustomFilterConditionDescription : ColumnFilterConditionDescription
{
	private string _valueRef;
	private string _id;
	private int _index;
	/// <summary>Gets the type of the component.</summary>
	public override string Type
	{
		get { return "ColumnCustomFilterCondition"; }
	}
	/// <summary>Initializes a new instance of the ColumnCustomFilterConditionDescription class.</summary>
	public ColumnCustomFilterConditionDescription()
	{
	}
	/// <summary>Gets or sets the ValueRef value.</summary>
	[ClientName("valueRef")]
	public string ValueRef
	{
		get { return  this._valueRef; }
		set
		{
			this._valueRef = value;
			this.MarkDirty("ValueRef");
		}
	}
	/// <summary>Gets or sets the Id value.</summary>
	[ClientName("id")]
	public string Id
	{
		get { return  this._id; }
		set
		{
			this._id = value;
			this.MarkDirty("Id");
		}
	}
	/// <summary>Gets or sets the Index value.</summary>
	[ClientName("index")]
	public int Index
	{
		get { return  this._index; }
		set
		{
			this._index = value;
			this.MarkDirty("Index");
		}
	}
}
/// <summary>The purpose of this class is to create metadata from the ColumnCustomFilterCondition class.</summary>
public class ColumnCustomFilterConditionDescriptionMetadata
{
	private static Dictionary<string, string> _metadata;
	static private void EnsureMetadata(TypeDescriptionContext context)
	{
		if (ColumnCustomFilterConditionDescriptionMetadata._metadata == null)
		{
			ColumnCustomFilterConditionDescriptionMetadata._metadata = new Dictionary<string, string>();
			ColumnCustomFilterConditionDescriptionMetadata.FillMetadata(ColumnCustomFilterConditionDescriptionMetadata._metadata);
		}
		if (context.HasMetadata(ColumnCustomFilterConditionDescriptionMetadata._metadata))
		{
			return;
		}
		context.MarkSeen(ColumnCustomFilterConditionDescriptionMetadata._metadata);
	}
	/// <summary>Sets the metadata for this type.</summary>
	/// <param name="metadata">The dictionary into which the metadata will be filled.</param>
	internal static void FillMetadata(Dictionary<string, string> metadata)
	{
		// Base filter-condition entries are copied in first, so the three entries below overwrite
		// any base key with the same name.
		ColumnFilterConditionDescriptionMetadata.FillMetadata(metadata);
		// ValueRef is a data reference mapped to Value on the w and p targets; unlike
		// TargetGridRef it carries no ::object suffix.
		metadata["ValueRef"] = "(w:Value,p:Value)DataRef";
		metadata["Id"] = "(w:ID,p:ID)String";
		metadata["Index"] = "Number:int";
	}
	/// <summary>Registers the description constructor for ColumnCustomFilterCondition..</summary>
	/// <param name="context">The context in which to register the component.</param>
	/// <remarks>This method registers the setter of the ColumnCustomFilterCondition component, enabling server-side creation.</remarks>
	static public void Register(TypeDescriptionContext context)
	{
		// The base condition type is registered before this one so that the inherited metadata and
		// constructor already exist when this derived type is registered.
		ColumnFilterConditionDescriptionMetadata.Register(context);
		ColumnCustomFilterConditionDescriptionMetadata.EnsureMetadata(context);
		context.RegisterDescriptionConstructor("ColumnCustomFilterCondition", () => { return new ColumnCustomFilterConditionDescription(); });
		context.Register("ColumnCustomFilterCondition", ColumnCustomFilterConditionDescriptionMetadata._metadata);
	}
}
/// <summary>The purpose of this class is to encapsulate the shared column dependencies so that they can be described in a single Register.</summary>
[SwiftExposedToObjC]
[DontObfuscate]
public class ColumnDependenciesDescriptionModule
{
	/// <summary>Registers the types and description constructors for the shared column dependencies.</summary>
	/// <param name="context">The context in which to register the type.</param>
	static public void Register(TypeDescriptionContext context)
	{
		// The three template context types are registered before the template container module,
		// which keeps a fixed registration order across calls.
		WebSummaryTemplateContextDescriptionMetadata.Register(context);
		WebCellTemplateContextDescriptionMetadata.Register(context);
		WebColumnTemplateContextDescriptionMetadata.Register(context);
		TemplateContainerDescriptionModule.Register(context);
	}
}
/// <summary>The purpose of the ColumnGroupingDescription is to emit CreateColumnGrouping commands to be executed by the client object model.</summary>
[DontHide]
[DontObfuscate]
public class ColumnGroupingDescription : Description
{
	private string _targetGridRef;
	private string _baseTheme;
	private string _density;
	private string _title;
	private string _titleColor;
	private string _columnGroupTitleFontFamily;
	private double _columnGroupTitleFontSize;
	private string _columnGroupTitleFontStyle;
	private string _columnGroupTitleFontWeight;
	private string _textColor;
	private string _iconColor;
	private string _itemBackgroundColor;
	private string _itemHoverBackgroundColor;
	private string _backgroundColor;
	/// <summary>Gets the type of the component.</summary>
	public virtual string Type
	{
		get { return "ColumnGrouping"; }
	}
	/// <summary>Initializes a new instance of the ColumnGroupingDescription class.</summary>
	public ColumnGroupingDescription()
	{
	}
	/// <summary>Gets or sets the TargetGridRef value.</summary>
	[ClientName("targetGridRef")]
	public string TargetGridRef
	{
		get { return  this._targetGridRef; }
		set
		{
			this._targetGridRef = value;
			this.MarkDirty("TargetGridRef");
		}
	}
	/// <summary>Gets or sets the BaseTheme value.</summary>
	[ClientName("baseTheme")]
	public string BaseTheme
	{
		get { return  this._baseTheme; }
		set
		{
			this._baseTheme = value;
			this.MarkDirty("BaseTheme");
		}
	}
	/// <summary>Gets or sets the Density value.</summary>
	[ClientName("density")]
	public string Density
	{
		get { return  this._density; }
		set
		{
			this._density = value;
			this.MarkDirty("Density");
		}
	}
	/// <summary>Gets or sets the Title value.</summary>
	[ClientName("title")]
	public string Title
	{
		get { return  this._title; }
		set
		{
			this._title = value;
			this.MarkDirty("Title");
		}
	}
	/// <summary>Gets or sets the TitleColor value.</summary>
	[ClientName("titleColor")]
	public string TitleColor
	{
		get { return  this._titleColor; }
		set
		{
			this._titleColor = value;
			this.MarkDirty("TitleColor");
		}
	}
	/// <summary>Gets or sets the ColumnGroupTitleFontFamily value.</summary>
	[NativeProperty]
	[ClientName("columnGroupTitleFontFamily")]
	public string ColumnGroupTitleFontFamily
	{
		get { return  this._columnGroupTitleFontFamily; }
		set
		{
			this._columnGroupTitleFontFamily = value;
			this.MarkDirty("ColumnGroupTitleFontFamily");
		}
	}
	/// <summary>Gets or sets the ColumnGroupTitleFontSize value.</summary>
	[NativeProperty]
	[ClientName("columnGroupTitleFontSize")]
	public double ColumnGroupTitleFontSize
	{
		get { return  this._columnGroupTitleFontSize; }
		set
		{
			this._columnGroupTitleFontSize = value;
			this.MarkDirty("ColumnGroupTitleFontSize");
		}
	}
	/// <summary>Gets or sets the ColumnGroupTitleFontStyle value.</summary>
	[NativeProperty]
	[ClientName("columnGroupTitleFontStyle")]
	public string ColumnGroupTitleFontStyle
	{
		get { return  this._columnGroupTitleFontStyle; }
		set
		{
			this._columnGroupTitleFontStyle = value;
			this.MarkDirty("ColumnGroupTitleFontStyle");
		}
	}
	/// <summary>Gets or sets the ColumnGroupTitleFontWeight value.</summary>
	[NativeProperty]
	[ClientName("columnGroupTitleFontWeight")]
	public string ColumnGroupTitleFontWeight
	{
		get { return  this._columnGroupTitleFontWeight; }
		set
		{
			this._columnGroupTitleFontWeight = value;
			this.MarkDirty("ColumnGroupTitleFontWeight");
		}
	}
	/// <summary>Gets or sets the TextColor value.</summary>
	[ClientName("textColor")]
	public string TextColor
	{
		get { return  this._textColor; }
		set
		{
			this._textColor = value;
			this.MarkDirty("TextColor");
		}
	}
	/// <summary>Gets or sets the IconColor value.</summary>
	[ClientName("iconColor")]
	public string IconColor
	{
		get { return  this._iconColor; }
		set
		{
			this._iconColor = value;
			this.MarkDirty("IconColor");
		}
	}
	/// <summary>Gets or sets the ItemBackgroundColor value.</summary>
	[ClientName("itemBackgroundColor")]
	public string ItemBackgroundColor
	{
		get { return  this._itemBackgroundColor; }
		set
		{
			this._itemBackgroundColor = value;
			this.MarkDirty("ItemBackgroundColor");
		}
	}
	/// <summary>Gets or sets the ItemHoverBackgroundColor value.</summary>
	[ClientName("itemHoverBackgroundColor")]
	public string ItemHoverBackgroundColor
	{
		get { return  this._itemHoverBackgroundColor; }
		set
		{
			this._itemHoverBackgroundColor = value;
			this.MarkDirty("ItemHoverBackgroundColor");
		}
	}
	/// <summary>Gets or sets the BackgroundColor value.</summary>
	[ClientName("backgroundColor")]
	public string BackgroundColor
	{
		get { return  this._backgroundColor; }
		set
		{
			this._backgroundColor = value;
			this.MarkDirty("BackgroundColor");
		}
	}
}
/// <summary>The purpose of this class is to create metadata from the ColumnGrouping class.</summary>
public class ColumnGroupingDescriptionMetadata
{
	private static Dictionary<string, string> _metadata;
	static private void EnsureMetadata(TypeDescriptionContext context)
	{
		if (ColumnGroupingDescriptionMetadata._metadata == null)
		{
			ColumnGroupingDescriptionMetadata._metadata = new Dictionary<string, string>();
			ColumnGroupingDescriptionMetadata.FillMetadata(ColumnGroupingDescriptionMetadata._metadata);
		}
		if (context.HasMetadata(ColumnGroupingDescriptionMetadata._metadata))
		{
			return;
		}
		context.MarkSeen(ColumnGroupingDescriptionMetadata._metadata);
	}
	/// <summary>Sets the metadata for this type.</summary>
	/// <param name="metadata">The dictionary into which the metadata will be filled.</param>
	internal static void FillMetadata(Dictionary<string, string> metadata)
	{
		metadata["TargetGridRef"] = "(w:TargetGrid,p:TargetGrid)DataRef::object";
		metadata["BaseTheme"] = "ExportedType:string:BaseControlTheme";
		metadata["BaseTheme@names"] = "Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;RevealDark";
		metadata["Density"] = "ExportedType:string:ControlDisplayDensity";
		metadata["Density@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
		metadata["Title"] = "String";
		metadata["TitleColor"] = "Brush";
		// Grouping routes its title font into TextStyle for the s and web targets, not a title
		// style, so these entries share a target with other text settings.
		metadata["ColumnGroupTitleFontFamily"] = "(w:ColumnGroupTitleFontFamily/FontFamilyTransform,s:TextStyle/FontFamilyTransform,xam:ColumnGroupTitleFontFamily,wf:ColumnGroupTitleFontFamily,web:textStyle/FontFamilyTransform)String";
		metadata["ColumnGroupTitleFontSize"] = "(w:ColumnGroupTitleFontSize,s:TextStyle/FontSizeTransform,xam:ColumnGroupTitleFontSize,wf:ColumnGroupTitleFontSize,web:textStyle/FontSizeTransform)Number:double";
		// As with the chooser, wf combines style and weight into ColumnGroupTitleTextStyle; keep
		// both entries pointing at the same target.
		metadata["ColumnGroupTitleFontStyle"] = "(w:ColumnGroupTitleFontStyle/FontStyleTransform,p:ColumnGroupTitleFontStyle/FontStyleTransform,wf:ColumnGroupTitleTextStyle/FontStyleTransform,s:TextStyle/FontStyleTransform,web:textStyle/FontStyleTransform)String";
		metadata["ColumnGroupTitleFontWeight"] = "(w:ColumnGroupTitleFontWeight/FontWeightTransform,p:ColumnGroupTitleFontWeight/FontWeightTransform,wf:ColumnGroupTitleTextStyle/FontWeightTransform,s:TextStyle/FontWeightTransform,web:textStyle/FontWeightTransform)String";
		metadata["TextColor"] = "Brush";
		metadata["IconColor"] = "Brush";
		metadata["ItemBackgroundColor"] = "Brush";
		metadata["ItemHoverBackgroundColor"] = "Brush";
		metadata["BackgroundColor"] = "Brush";
	}
	/// <summary>Registers the description constructor for ColumnGrouping..</summary>
	/// <param name="context">The context in which to register the component.</param>
	/// <remarks>This method registers the setter of the ColumnGrouping component, enabling server-side creation.</remarks>
	static public void Register(TypeDescriptionContext context)
	{
		ColumnGroupingDescriptionMetadata.EnsureMetadata(context);
		context.RegisterDescriptionConstructor("ColumnGrouping", () => { return new ColumnGroupingDescription(); });
		context.Register("ColumnGrouping", ColumnGroupingDescriptionMetadata._metadata);
	}
}
/// <summary>The purpose of this class is to encapsulate all dependencies of the ColumnGroupingDescription so that it can be described in a single Register.</summary>
[SwiftExposedToObjC]
[DontObfuscate]
public class ColumnGroupingDescriptionModule
{
	/// <summary>Registers the types and description constructors for the sub-components of ColumnGroupingDescription.</summary>
	/// <param name="context">The context in which to register the type.</param>
	static public void Register(TypeDescriptionContext context)
	{
		ColumnGroupingDescriptionMetadata.Register(context);
	}
}
/// <summary>The purpose of the ColumnHiddenChangedEventArgsDescription is to emit Create commands to be executed by the client object model.</summary>
[DontHide]
[DontObfuscate]
public class ColumnHiddenChangedEventArgsDescription : Description
{
	/// <summary>
	/// Column holds a nested description rather than a reference string, so its type metadata has
	/// to be registered alongside this one.
	/// </summary>
	private DataGridColumnDescription _column;
	private bool _isHidden;
	/// <summary>Gets the type of the component.</summary>
	public virtual string Type
	{
		get { return "ColumnHiddenChangedEventArgs"; }
	}
	/// <summary>Initializes a new instance of the ColumnHiddenChangedEventArgsDescription class.</summary>
	public ColumnHiddenChangedEventArgsDescription()
	{
	}
	/// <summary>Gets or sets the Column value.</summary>
	[ClientName("column")]
	public DataGridColumnDescription Column
	{
		get { return  this._column; }
		set
		{
			this._column = value;
			this.MarkDirty("Column");
		}
	}
	/// <summary>Gets or sets the IsHidden value.</summary>
	[ClientName("isHidden")]
	public bool IsHidden
	{
		get { return  this._isHidden; }
		set
		{
			this._isHidden = value;
			this.MarkDirty("IsHidden");
		}
	}
}
/// <summary>The purpose of this class is to create metadata from the ColumnHiddenChangedEventArgs class.</summary>
public class ColumnHiddenChangedEventArgsDescriptionMetadata
{
	private static Dictionary<string, string> _metadata;
	static private void EnsureMetadata(TypeDescriptionContext context)
	{
		if (ColumnHiddenChangedEventArgsDescriptionMetadata._metadata == null)
		{
			ColumnHiddenChangedEventArgsDescriptionMetadata._metadata = new Dictionary<string, string>();
			ColumnHiddenChangedEventArgsDescriptionMetadata.FillMetadata(ColumnHiddenChangedEventArgsDescriptionMetadata._metadata);
		}
		if (context.HasMetadata(ColumnHiddenChangedEventArgsDescriptionMetadata._metadata))
		{
			return;
		}
		// Column's metadata is registered only on the first visit in a context, after MarkSeen;
		// marking first stops a recursive registration from coming back into this type and
		// repeating.
		context.MarkSeen(ColumnHiddenChangedEventArgsDescriptionMetadata._metadata);
		DataGridColumnDescriptionMetadata.Register(context);
	}
	/// <summary>Sets the metadata for this type.</summary>
	/// <param name="metadata">The dictionary into which the metadata will be filled.</param>
	internal static void FillMetadata(Dictionary<string, string> metadata)
	{
		// Column is declared as the exported DataGridColumn type, which is why EnsureMetadata also
		// registers DataGridColumnDescriptionMetadata.
		metadata["Column"] = "ExportedType:DataGridColumn";
		metadata["IsHidden"] = "Boolean";
	}
	/// <summary>Registers the description constructor for ColumnHiddenChangedEventArgs..</summary>
	/// <param name="context">The context in which to register the command.</param>
	/// <remarks>This method registers the setter of the ColumnHiddenChangedEventArgs command, enabling server-side creation.</remarks>
	static public void Register(TypeDescriptionContext context)
	{
		ColumnHiddenChangedEventArgsDescriptionMetadata.EnsureMetadata(context);
		context.RegisterDescriptionConstructor("ColumnHiddenChangedEventArgs", () => { return new ColumnHiddenChangedEventArgsDescription(); });
		context.Register("ColumnHiddenChangedEventArgs", ColumnHiddenChangedEventArgsDescriptionMetadata._metadata);
	}
}
/// <summary>The purpose of the ColumnMovingSeparatorDescription is to emit CreateColumnMovingSeparator commands to be executed by the client object model.</summary>
[DontHide]
[DontObfuscate]
public class ColumnMovingSeparatorDescription : DefinitionBaseDescription
{
	/// <summary>
	/// SeparatorWidth is an int, while both opacities are doubles, matching Number:int and
	/// Number:double in the metadata.
	/// </summary>
	private int _separatorWidth;
	private double _actualOpacity;
	private double _opacity;
	/// <summary>Gets the type of the component.</summary>
	public override string Type
	{
		get { return "ColumnMovingSeparator"; }
	}
	/// <summary>Initializes a new instance of the ColumnMovingSeparatorDescription class.</summary>
	public ColumnMovingSeparatorDescription()
	{
	}
	/// <summary>Gets or sets the SeparatorWidth value.</summary>
	[ClientName("separatorWidth")]
	public int SeparatorWidth
	{
		get { return  this._separatorWidth; }
		set
		{
			this._separatorWidth = value;
			this.MarkDirty("SeparatorWidth");
		}
	}
	/// <summary>Gets or sets the ActualOpacity value.</summary>
	[ClientName("actualOpacity")]
	public double ActualOpacity
	{
		get { return  this._actualOpacity; }
		set
		{
			this._actualOpacity = value;
			this.MarkDirty("ActualOpacity");
		}
	}
	/// <summary>Gets or sets the Opacity value.</summary>
	[ClientName("opacity")]
	public double Opacity
	{
		get { return  this._opacity; }
		set
		{
			this._opacity = value;
			this.MarkDirty("Opacity");
		}
	}
}
/// <summary>The purpose of this class is to create metadata from the ColumnMovingSeparator class.</summary>
public class ColumnMovingSeparatorDescriptionMetadata
{
	private static Dictionary<string, string> _metadata;
	static private void EnsureMetadata(TypeDescriptionContext context)
	{
		if (ColumnMovingSeparatorDescriptionMetadata._metadata == null)
		{
			ColumnMovingSeparatorDescriptionMetadata._metadata = new Dictionary<string, string>();
			ColumnMovingSeparatorDescriptionMetadata.FillMetadata(ColumnMovingSeparatorDescriptionMetadata._metadata);
		}
		if (context.HasMetadata(ColumnMovingSeparatorDescriptionMetadata._metadata))
		{
			return;
		}
		context.MarkSeen(ColumnMovingSeparatorDescriptionMetadata._metadata);
	}
	/// <summary>Sets the metadata for this type.</summary>
	/// <param name="metadata">The dictionary into which the metadata will be filled.</param>
	internal static void FillMetadata(Dictionary<string, string> metadata)
	{
		// Base definition entries are filled first, so separator entries override any same-named
		// base key.
		DefinitionBaseDescriptionMetadata.FillMetadata(metadata);
		metadata["SeparatorWidth"] = "Number:int";
		metadata["ActualOpacity"] = "Number:double";
		metadata["Opacity"] = "Number:double";
	}
	/// <summary>Registers the description constructor for ColumnMovingSeparator..</summary>
	/// <param name="context">The context in which to register the component.</param>
	/// <remarks>This method registers the setter of the ColumnMovingSeparator component, enabling server-side creation.</remarks>
	static public void Register(TypeDescriptionContext context)
	{
		// The base definition type is registered before the separator so its inherited metadata
		// and constructor are present first.
		DefinitionBaseDescriptionMetadata.Register(context);
		ColumnMovingSeparatorDescriptionMetadata.EnsureMetadata(context);
		context.RegisterDescriptionConstructor("ColumnMovingSeparator", () => { return new ColumnMovingSeparatorDescription(); });
		context.Register("ColumnMovingSeparator", ColumnMovingSeparatorDescriptionMetadata._metadata);
	}
}
/// <summary>The purpose of this class is to encapsulate all dependencies of the ColumnMovingSeparatorDescription so that it can be described in a single Register.</summary>
[SwiftExposedToObjC]
[DontObfuscate]
public class ColumnMovingSeparatorDescriptionModule
{
	/// <summary>Registers the types and description constructors for the sub-components of ColumnMovingSeparatorDescription.</summary>
	/// <param name="context">The context in which to register the type.</param>
	static public void Register(TypeDescriptionContext context)
	{
		ColumnMovingSeparatorDescriptionMetadata.Register(context);
	}
}
/// <summary>The purpose of the ColumnPinnedChangedEventArgsDescription is to emit Create commands to be executed by the client object model.</summary>
[DontHide]
[DontObfuscate]
public class ColumnPinnedChangedEventArgsDescription : Description
{
	private DataGridColumnDescription _column;
	/// <summary>
	/// Pinned is kept as a string, and the metadata maps it to the PinnedPositions enum; it must be
	/// one of None, Left or Right.
	/// </summary>
	private string _pinned;
	/// <summary>Gets the type of the component.</summary>
	public virtual string Type
	{
		get { return "ColumnPinnedChangedEventArgs"; }
	}
	/// <summary>Initializes a new instance of the ColumnPinnedChangedEventArgsDescription class.</summary>
	public ColumnPinnedChangedEventArgsDescription()
	{
	}
	/// <summary>Gets or sets the Column value.</summary>
	[ClientName("column")]
	public DataGridColumnDescription Column
	{
		get { return  this._column; }
		set
		{
			this._column = value;
			this.MarkDirty("Column");
		}
	}
	/// <summary>Gets or sets the Pinned value.</summary>
	[ClientName("pinned")]
	public string Pinned
	{
		get { return  this._pinned; }
		set
		{
			this._pinned = value;
			this.MarkDirty("Pinned");
		}
	}
}
/// <summary>The purpose of this class is to create metadata from the ColumnPinnedChangedEventArgs class.</summary>
public class ColumnPinnedChangedEventArgsDescriptionMetadata
{
	private static Dictionary<string, string> _metadata;
	static private void EnsureMetadata(TypeDescriptionContext context)
	{
		if (ColumnPinnedChangedEventArgsDescriptionMetadata._metadata == null)
		{
			ColumnPinnedChangedEventArgsDescriptionMetadata._metadata = new Dictionary<string, string>();
			ColumnPinnedChangedEventArgsDescriptionMetadata.FillMetadata(ColumnPinnedChangedEventArgsDescriptionMetadata._metadata);
		}
		if (context.HasMetadata(ColumnPinnedChangedEventArgsDescriptionMetadata._metadata))
		{
			return;
		}
		context.MarkSeen(ColumnPinnedChangedEventArgsDescriptionMetadata._metadata);
		// Like the hidden-change args, the column metadata is registered after MarkSeen so that a
		// recursive path sees this type as already handled.
		DataGridColumnDescriptionMetadata.Register(context);
	}
	/// <summary>Sets the metadata for this type.</summary>
	/// <param name="metadata">The dictionary into which the metadata will be filled.</param>
	internal static void FillMetadata(Dictionary<string, string> metadata)
	{
		metadata["Column"] = "ExportedType:DataGridColumn";
		metadata["Pinned"] = "ExportedType:string:PinnedPositions";
		// The names listed here are the only pinned positions the client can resolve from the
		// string.
		metadata["Pinned@names"] = "None;Left;Right";
	}
	/// <summary>Registers the description constructor for ColumnPinnedChangedEventArgs..</summary>
	/// <param name="context">The context in which to register the command.</param>
	/// <remarks>This method registers the setter of the ColumnPinnedChangedEventArgs command, enabling server-side creation.</remarks>
	static public void Register(TypeDescriptionContext context)
	{
		ColumnPinnedChangedEventArgsDescriptionMetadata.EnsureMetadata(context);
		context.RegisterDescriptionConstructor("ColumnPinnedChangedEventArgs", () => { return new ColumnPinnedChangedEventArgsDescription(); });
		context.Register("ColumnPinnedChangedEventArgs", ColumnPinnedChangedEventArgsDescriptionMetadata._metadata);
	}
}
/// <summary>The purpose of the ColumnPinningDescription is to emit CreateColumnPinning commands to be executed by the client object model.</summary>
[DontHide]
[DontObfuscate]
public class ColumnPinningDescription : Description
{
	/// <summary>
	/// The fields match ColumnChooserDescription one for one; the metadata that the client uses is
	/// looked up under the ColumnPinning name that Type returns.
	/// </summary>
	private string _targetGridRef;
	private string _title;
	private string _titleFontFamily;
	private double _titleFontSize;
	private string _titleFontStyle;
	private string _titleFontWeight;
	private string _titleColor;
	private string _filterPlaceholderText;
	private string _baseTheme;
	private string _density;
	private string _backgroundColor;
	/// <summary>Gets the type of the component.</summary>
	public virtual string Type
	{
		// This name must match the one used when the constructor and metadata for this component
		// are registered, or creation by name will not find this class.
		get { return "ColumnPinning"; }
	}
	/// <summary>Initializes a new instance of the ColumnPinningDescription class.</summary>
	public ColumnPinningDescription()
	{
	}
	/// <summary>Gets or sets the TargetGridRef value.</summary>
	[ClientName("targetGridRef")]
	public string TargetGridRef
	{
		get { return  this._targetGridRef; }
		set
		{
			this._targetGridRef = value;
			this.MarkDirty("TargetGridRef");
		}
	}
	/// <summary>Gets or sets the Title value.</summary>
	[ClientName("title")]
	public string Title
	{
		get { return  this._title; }
		set
		{
			this._title = value;
			this.MarkDirty("Title");
		}
	}
	/// <summary>Gets or sets the TitleFontFamily value.</summary>
	[NativeProperty]
	[ClientName("titleFontFamily")]
	public string TitleFontFamily
	{
		get { return  this._titleFontFamily; }
		set
		{
			this._titleFontFamily = value;
			this.MarkDirty("TitleFontFamily");
		}
	}
	/// <summary>Gets or sets the TitleFontSize value.</summary>
	[NativeProperty]
	[ClientName("titleFontSize")]
	public double TitleFontSize
	{
		get { return  this._titleFontSize; }
		set
		{
			this._titleFontSize = value;
			this.MarkDirty("TitleFontSize");
		}
	}
	/// <summary>Gets or sets the TitleFontStyle value.</summary>
	[NativeProperty]
	[ClientName("titleFontStyle")]
	public string TitleFontStyle
	{
		get { return  this._titleFontStyle; }
		set
		{
			this._titleFontStyle = value;
			this.MarkDirty("TitleFontStyle");
		}
	}
	/// <summary>Gets or sets the TitleFontWeight value.</summary>
	[NativeProperty]
	[ClientName("titleFontWeight")]
	public string TitleFontWeight
	{
		get { return  this._titleFontWeight; }
		set
		{
			this._titleFontWeight = value;
			this.MarkDirty("TitleFontWeight");
		}
	}
	/// <summary>Gets or sets the TitleColor value.</summary>
	[ClientName("titleColor")]
	public string TitleColor
	{
		get { return  this._titleColor; }
		set
		{
			this._titleColor = value;
			this.MarkDirty("TitleColor");
		}
	}
	/// <summary>Gets or sets the FilterPlaceholderText value.</summary>
	[ClientName("filterPlaceholderText")]
	public string FilterPlaceholderText
	{
		get { return  this._filterPlaceholderText; }
		set
		{
			this._filterPlaceholderText = value;
			this.MarkDirty("FilterPlaceholderText");
		}
	}
	/// <summary>Gets or sets the BaseTheme value.</summary>
	[ClientName("baseTheme")]
	public string BaseTheme
	{
		get { return  this._baseTheme; }
		set
		{
			this._baseTheme = value;
			this.MarkDirty("BaseTheme");
		}
	}
	/// <summary>Gets or sets the Density value.</summary>
	[ClientName("density")]
	public string Density
	{
		get { return  this._density; }
		set
		{
			this._density = value;
			this.MarkDirty("Density");
		}
	}
	/// <summary>Gets or sets the BackgroundColor value.</summary>
	[ClientName("backgroundColor")]
	public string BackgroundColor
	{
		get { return  this._backgroundColor; }
		set
		{
			this._backgroundColor = value;
			this.MarkDirty("BackgroundColor");
		}
	}
}
}
