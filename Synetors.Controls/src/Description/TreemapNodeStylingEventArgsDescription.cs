/*
 * Holds the property values of a treemap node styling event as a plain description object. There
 * are fifteen fields, each exposed through a property whose setter stores the value and then calls
 * MarkDirty with the property's own name. Those names are the keys that
 * TreemapNodeStylingEventArgsDescriptionMetadata fills. Type returns the same string the metadata
 * class registers its constructor under, so renaming a property or the type string means changing
 * both files. No property validates or converts its input: nulls, NaN and negative numbers are
 * stored as given.
 */
using System;
using System.ComponentModel;
using Synetors.Shared.Serialization;

namespace Synetors.Controls.Description
{
	[global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
	[global::System.Runtime.CompilerServices.DontHideAttribute()]
	public class TreemapNodeStylingEventArgsDescription : Description
	{
		/// <summary>
		/// Backing fields keep their default values (0, null, false) until a setter runs, because
		/// the constructor assigns nothing.
		/// </summary>
		private double _value;
		private double _sum;
		private string _customValueRef;
		private string _itemRef;
		private string _parentItemRef;
		private string _label;
		private double _parentValue;
		private string _parentLabel;
		private double _parentSum;
		private bool _isParent;
		private TreemapNodeStyleDescription _style;
		private HighlightingInfoDescription _highlightingInfo;
		private bool _highlightingHandled;
		private bool _isHighlightInProgress;
		private double _totalHighlightProgress;

		/// <summary>
		/// Constant discriminator that must equal the name passed to RegisterDescriptionConstructor
		/// and Register. A description created from that name then reports the same type back.
		/// </summary>
		public virtual string Type
		{
			get { return "TreemapNodeStylingEventArgs"; }
		}

		/// <summary>
		/// The metadata class creates instances through this constructor by the registered name, so
		/// every property starts unset.
		/// </summary>
		public TreemapNodeStylingEventArgsDescription()
		{
		}

		/// <summary>
		/// ClientNameAttribute carries the camel-case name "value", while MarkDirty and the
		/// metadata key use "Value". Every property in this class pairs the two spellings the same
		/// way.
		/// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("value")]
		public double Value
		{
			get
			{
				return _value;
			}
			// The setter does not compare against the old value, so assigning 0 to a Value that is
			// already 0 still calls MarkDirty("Value").
			set
			{
				_value = value;
				this.MarkDirty("Value");
			}
		}

		[global::System.Runtime.CompilerServices.ClientNameAttribute("sum")]
		public double Sum
		{
			get
			{
				return _sum;
			}
			set
			{
				_sum = value;
				this.MarkDirty("Sum");
			}
		}

		/// <summary>
		/// CustomValueRef, ItemRef and ParentItemRef are plain strings here, but the metadata types
		/// them as DataRef entries rather than String.
		/// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("customValueRef")]
		public string CustomValueRef
		{
			get
			{
				return _customValueRef;
			}
			set
			{
				_customValueRef = value;
				this.MarkDirty("CustomValueRef");
			}
		}

		[global::System.Runtime.CompilerServices.ClientNameAttribute("itemRef")]
		public string ItemRef
		{
			get
			{
				return _itemRef;
			}
			set
			{
				_itemRef = value;
				this.MarkDirty("ItemRef");
			}
		}

		[global::System.Runtime.CompilerServices.ClientNameAttribute("parentItemRef")]
		public string ParentItemRef
		{
			get
			{
				return _parentItemRef;
			}
			set
			{
				_parentItemRef = value;
				this.MarkDirty("ParentItemRef");
			}
		}

		[global::System.Runtime.CompilerServices.ClientNameAttribute("label")]
		public string Label
		{
			get
			{
				return _label;
			}
			set
			{
				_label = value;
				this.MarkDirty("Label");
			}
		}

		[global::System.Runtime.CompilerServices.ClientNameAttribute("parentValue")]
		public double ParentValue
		{
			get
			{
				return _parentValue;
			}
			set
			{
				_parentValue = value;
				this.MarkDirty("ParentValue");
			}
		}

		[global::System.Runtime.CompilerServices.ClientNameAttribute("parentLabel")]
		public string ParentLabel
		{
			get
			{
				return _parentLabel;
			}
			set
			{
				_parentLabel = value;
				this.MarkDirty("ParentLabel");
			}
		}

		[global::System.Runtime.CompilerServices.ClientNameAttribute("parentSum")]
		public double ParentSum
		{
			get
			{
				return _parentSum;
			}
			set
			{
				_parentSum = value;
				this.MarkDirty("ParentSum");
			}
		}

		[global::System.Runtime.CompilerServices.ClientNameAttribute("isParent")]
		public bool IsParent
		{
			get
			{
				return _isParent;
			}
			set
			{
				_isParent = value;
				this.MarkDirty("IsParent");
			}
		}

		/// <summary>
		/// The metadata types Style as ExportedType:TreemapNodeStyle, which is why the metadata
		/// class also registers TreemapNodeStyleDescriptionMetadata. The setter stores the
		/// reference as given, so later changes inside the nested object do not pass through this
		/// setter.
		/// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("style")]
		public TreemapNodeStyleDescription Style
		{
			get
			{
				return _style;
			}
			set
			{
				_style = value;
				this.MarkDirty("Style");
			}
		}

		/// <summary>
		/// Nested description typed as ExportedType:HighlightingInfo, so
		/// HighlightingInfoDescriptionMetadata is registered alongside this type.
		/// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("highlightingInfo")]
		public HighlightingInfoDescription HighlightingInfo
		{
			get
			{
				return _highlightingInfo;
			}
			set
			{
				_highlightingInfo = value;
				this.MarkDirty("HighlightingInfo");
			}
		}

		[global::System.Runtime.CompilerServices.ClientNameAttribute("highlightingHandled")]
		public bool HighlightingHandled
		{
			get
			{
				return _highlightingHandled;
			}
			set
			{
				_highlightingHandled = value;
				this.MarkDirty("HighlightingHandled");
			}
		}

		[global::System.Runtime.CompilerServices.ClientNameAttribute("isHighlightInProgress")]
		public bool IsHighlightInProgress
		{
			get
			{
				return _isHighlightInProgress;
			}
			set
			{
				_isHighlightInProgress = value;
				this.MarkDirty("IsHighlightInProgress");
			}
		}

		/// <summary>
		/// No range is enforced; any double is stored and marked dirty.
		/// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("totalHighlightProgress")]
		public double TotalHighlightProgress
		{
			get
			{
				return _totalHighlightProgress;
			}
			set
			{
				_totalHighlightProgress = value;
				this.MarkDirty("TotalHighlightProgress");
			}
		}

	}

	
}
