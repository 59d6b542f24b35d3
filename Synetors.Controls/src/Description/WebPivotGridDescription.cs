/*
 * Describes a pivot grid control on top of WebGridBaseDirectiveDescription, adding pivot settings,
 * template and data references, and handlers for pivot events. Template, data and event values are
 * strings that name something held elsewhere. WebPivotGridDescriptionMetadata types them as
 * TemplateRef, DataRef or EventRef entries, keyed by the same property names passed to MarkDirty.
 * Registering this type first registers the base grid metadata, then the toolbar, configuration,
 * UI settings and event-argument types the grid refers to. Its table starts from the base grid
 * entries and drops __skipSuffix.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors.Services;
using Synetors.Controls.Grids;

namespace Synetors.Controls.Description
{
	/// <exclude/>
	[DontHide]
	[DontObfuscate]
	public class WebPivotGridDescription : WebGridBaseDirectiveDescription
	{
		/// <exclude/>
		public override string Type { get { return "WebPivotGrid"; } }

		/// <exclude/>
		public WebPivotGridDescription() { }

		/// <summary>
		/// Holds the name of a template, not the template itself; the metadata maps it to
		/// ValueChipTemplate as TemplateRef::object.
		/// </summary>
		private string _valueChipTemplateRef;

		/// <exclude/>
		[ClientName("valueChipTemplateRef")]
		public string ValueChipTemplateRef 
		{ 
			get { return _valueChipTemplateRef; } 
			set { _valueChipTemplateRef = value; MarkDirty("ValueChipTemplateRef"); } 
		}


		private string _rowDimensionHeaderTemplateRef;

		/// <exclude/>
		[ClientName("rowDimensionHeaderTemplateRef")]
		public string RowDimensionHeaderTemplateRef 
		{ 
			get { return _rowDimensionHeaderTemplateRef; } 
			set { _rowDimensionHeaderTemplateRef = value; MarkDirty("RowDimensionHeaderTemplateRef"); } 
		}


		/// <summary>
		/// The metadata flags this property mustSetInCode for the WebComponents, Blazor and React
		/// targets.
		/// </summary>
		private WebPivotConfigurationDescription _pivotConfiguration;

		/// <exclude/>
		[ClientName("pivotConfiguration")]
		public WebPivotConfigurationDescription PivotConfiguration 
		{ 
			get { return _pivotConfiguration; } 
			set { _pivotConfiguration = value; MarkDirty("PivotConfiguration"); } 
		}


		/// <exclude/>
		private bool _autoGenerateConfig;

		/// <exclude/>
		[ClientName("autoGenerateConfig")]
		public bool AutoGenerateConfig 
		{ 
			get { return _autoGenerateConfig; } 
			set { _autoGenerateConfig = value; MarkDirty("AutoGenerateConfig"); } 
		}


		private WebPivotUISettingsDescription _pivotUI;

		/// <exclude/>
		[ClientName("pivotUI")]
		public WebPivotUISettingsDescription PivotUI 
		{ 
			get { return _pivotUI; } 
			set { _pivotUI = value; MarkDirty("PivotUI"); } 
		}


		/// <exclude/>
		private bool _superCompactMode;

		/// <exclude/>
		[ClientName("superCompactMode")]
		public bool SuperCompactMode 
		{ 
			get { return _superCompactMode; } 
			set { _superCompactMode = value; MarkDirty("SuperCompactMode"); } 
		}


		/// <exclude/>
		private bool _defaultExpandState;

		/// <exclude/>
		[ClientName("defaultExpandState")]
		public bool DefaultExpandState 
		{ 
			get { return _defaultExpandState; } 
			set { _defaultExpandState = value; MarkDirty("DefaultExpandState"); } 
		}


		/// <summary>
		/// Names the grid's data source rather than holding rows; the metadata types it as a
		/// DataRef to Data.
		/// </summary>
		private string _dataRef;

		/// <exclude/>
		[ClientName("dataRef")]
		public string DataRef 
		{ 
			get { return _dataRef; } 
			set { _dataRef = value; MarkDirty("DataRef"); } 
		}


		private string _emptyPivotGridTemplateRef;

		/// <exclude/>
		[ClientName("emptyPivotGridTemplateRef")]
		public string EmptyPivotGridTemplateRef 
		{ 
			get { return _emptyPivotGridTemplateRef; } 
			set { _emptyPivotGridTemplateRef = value; MarkDirty("EmptyPivotGridTemplateRef"); } 
		}

		/// <summary>
		/// For each event reference, the field has no Ref suffix, but the property, its client name
		/// and its dirty key all carry one. Each of these six properties has NativeProperty and
		/// maps in the metadata to a customEvent with the same base name, here dimensionsChange.
		/// </summary>
		private string _dimensionsChange;


		/// <exclude/>
		[NativeProperty()]
		[ClientName("dimensionsChangeRef")]
		public string DimensionsChangeRef
		{
			get { return _dimensionsChange; }
			set { _dimensionsChange = value; MarkDirty("DimensionsChangeRef"); } 
		}

		private string _pivotConfigurationChange;


		/// <exclude/>
		[NativeProperty()]
		[ClientName("pivotConfigurationChangeRef")]
		public string PivotConfigurationChangeRef
		{
			get { return _pivotConfigurationChange; }
			set { _pivotConfigurationChange = value; MarkDirty("PivotConfigurationChangeRef"); } 
		}

		private string _dimensionInit;


		/// <exclude/>
		[NativeProperty()]
		[ClientName("dimensionInitRef")]
		public string DimensionInitRef
		{
			get { return _dimensionInit; }
			set { _dimensionInit = value; MarkDirty("DimensionInitRef"); } 
		}

		private string _valueInit;


		/// <exclude/>
		[NativeProperty()]
		[ClientName("valueInitRef")]
		public string ValueInitRef
		{
			get { return _valueInit; }
			set { _valueInit = value; MarkDirty("ValueInitRef"); } 
		}

		/// <summary>
		/// Maps to the dimensionsSortingExpressionsChange custom event.
		/// </summary>
		private string _dimensionsSortingExpressionsChange;


		/// <exclude/>
		[NativeProperty()]
		[ClientName("dimensionsSortingExpressionsChangeRef")]
		public string DimensionsSortingExpressionsChangeRef
		{
			get { return _dimensionsSortingExpressionsChange; }
			set { _dimensionsSortingExpressionsChange = value; MarkDirty("DimensionsSortingExpressionsChangeRef"); } 
		}

		/// <summary>
		/// Last of the event references. Like the others it stores a handler name string; setting
		/// null stores null and still calls MarkDirty.
		/// </summary>
		private string _valuesChange;


		/// <exclude/>
		[NativeProperty()]
		[ClientName("valuesChangeRef")]
		public string ValuesChangeRef
		{
			get { return _valuesChange; }
			set { _valuesChange = value; MarkDirty("ValuesChangeRef"); } 
		}

	}
}
