/*
 * Extends the node style description with the values a style mapping adds, keeping every inherited
 * style property and setter. Type is overridden so this object reports "TreemapNodeStyleMapping".
 * That is the name under which TreemapNodeStyleMappingDescriptionMetadata registers its factory
 * and metadata.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media.Animation;
	using System.Windows.Controls.Primitives;
	using System.Windows.Markup;
	using Synetors.Controls.Primitives;
	using System.ComponentModel;

	[System.Runtime.CompilerServices.DontHide()]
	[System.Runtime.CompilerServices.DontObfuscate()]
	public class TreemapNodeStyleMappingDescription: TreemapNodeStyleDescription
	{
		public TreemapNodeStyleMappingDescription() : base()
		{
		}
		public override string Type
		{
			get
			{
				return "TreemapNodeStyleMapping";
			}
		}
	
		private string _targetType;
		[System.Runtime.CompilerServices.ClientName("targetType")]
		public string TargetType
		{
			get
			{
				return this._targetType;
			}
			set
			{
				this._targetType = value;
				this.MarkDirty("TargetType");
			}
		}
		
		private double _minimumValue;
		[System.Runtime.CompilerServices.ClientName("minimumValue")]
		public double MinimumValue
		{
			get
			{
				return this._minimumValue;
			}
			set
			{
				this._minimumValue = value;
				this.MarkDirty("MinimumValue");
			}
		}
		
		private double _maximumValue;
		[System.Runtime.CompilerServices.ClientName("maximumValue")]
		public double MaximumValue
		{
			get
			{
				return this._maximumValue;
			}
			set
			{
				this._maximumValue = value;
				this.MarkDirty("MaximumValue");
			}
		}
		
		/// <summary>
		/// Value is typed object, matching the Unknown token in the metadata. It hides no inherited
		/// member, because TreemapNodeStyleDescription has no Value property.
		/// </summary>
		private object _value;
		[System.Runtime.CompilerServices.ClientName("value")]
		public object Value
		{
			get
			{
				return this._value;
			}
			set
			{
				this._value = value;
				this.MarkDirty("Value");
			}
		}
		
		private string _mappingMode;
		[System.Runtime.CompilerServices.ClientName("mappingMode")]
		public string MappingMode
		{
			get
			{
				return this._mappingMode;
			}
			set
			{
				this._mappingMode = value;
				this.MarkDirty("MappingMode");
			}
		}
		
	}
}
