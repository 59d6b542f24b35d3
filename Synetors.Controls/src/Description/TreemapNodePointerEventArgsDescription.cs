/*
 * Holds the data of a treemap node pointer event as plain properties, one for each key in
 * TreemapNodePointerEventArgsDescriptionMetadata. Every setter stores the value and then calls
 * MarkDirty with the property's own name, which is the same string as the metadata key. ClientName
 * gives each property a camelCase name.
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
	public class TreemapNodePointerEventArgsDescription: Description
	{
		public TreemapNodePointerEventArgsDescription() : base()
		{
		}

		/// <summary>
		/// Returns the same name that the metadata class passes to RegisterDescriptionConstructor
		/// and context.Register. It is virtual, so a subclass can report its own name.
		/// </summary>
		public virtual string Type
		{
			get
			{
				return "TreemapNodePointerEventArgs";
			}
		}
	
		/// <summary>
		/// Until a setter runs, doubles read 0, bools read false, and strings and Position read
		/// null. The constructor calls MarkDirty for none of them.
		/// </summary>
		private double _value;
		[System.Runtime.CompilerServices.ClientName("value")]
		public double Value
		{
			get
			{
				return this._value;
			}
			set
			{
				this._value = value;
				// The argument must stay equal to the metadata key "Value". MarkDirty is called on
				// every set, even when the new value equals the old one.
				this.MarkDirty("Value");
			}
		}
		
		private double _sum;
		[System.Runtime.CompilerServices.ClientName("sum")]
		public double Sum
		{
			get
			{
				return this._sum;
			}
			set
			{
				this._sum = value;
				this.MarkDirty("Sum");
			}
		}
		
		/// <summary>
		/// The three *Ref properties are strings, while the metadata tags them DataRef with
		/// prefixed aliases.
		/// </summary>
		private string _customValueRef;
		[System.Runtime.CompilerServices.ClientName("customValueRef")]
		public string CustomValueRef
		{
			get
			{
				return this._customValueRef;
			}
			set
			{
				this._customValueRef = value;
				this.MarkDirty("CustomValueRef");
			}
		}
		
		private string _itemRef;
		[System.Runtime.CompilerServices.ClientName("itemRef")]
		public string ItemRef
		{
			get
			{
				return this._itemRef;
			}
			set
			{
				this._itemRef = value;
				this.MarkDirty("ItemRef");
			}
		}
		
		private string _parentItemRef;
		[System.Runtime.CompilerServices.ClientName("parentItemRef")]
		public string ParentItemRef
		{
			get
			{
				return this._parentItemRef;
			}
			set
			{
				this._parentItemRef = value;
				this.MarkDirty("ParentItemRef");
			}
		}
		
		/// <summary>
		/// Position is the only property held as a PointDescription, matching the Point token,
		/// rather than as a string, double or bool.
		/// </summary>
		private PointDescription _position;
		[System.Runtime.CompilerServices.ClientName("position")]
		public PointDescription Position
		{
			get
			{
				return this._position;
			}
			set
			{
				this._position = value;
				this.MarkDirty("Position");
			}
		}
		
		private bool _isRightButton;
		[System.Runtime.CompilerServices.ClientName("isRightButton")]
		public bool IsRightButton
		{
			get
			{
				return this._isRightButton;
			}
			set
			{
				this._isRightButton = value;
				this.MarkDirty("IsRightButton");
			}
		}
		
		private bool _isHandled;
		[System.Runtime.CompilerServices.ClientName("isHandled")]
		public bool IsHandled
		{
			get
			{
				return this._isHandled;
			}
			set
			{
				this._isHandled = value;
				this.MarkDirty("IsHandled");
			}
		}
		
		private bool _isOverHeader;
		[System.Runtime.CompilerServices.ClientName("isOverHeader")]
		public bool IsOverHeader
		{
			get
			{
				return this._isOverHeader;
			}
			set
			{
				this._isOverHeader = value;
				this.MarkDirty("IsOverHeader");
			}
		}
		
		private string _label;
		[System.Runtime.CompilerServices.ClientName("label")]
		public string Label
		{
			get
			{
				return this._label;
			}
			set
			{
				this._label = value;
				this.MarkDirty("Label");
			}
		}
		
		private double _parentValue;
		[System.Runtime.CompilerServices.ClientName("parentValue")]
		public double ParentValue
		{
			get
			{
				return this._parentValue;
			}
			set
			{
				this._parentValue = value;
				this.MarkDirty("ParentValue");
			}
		}
		
		private string _parentLabel;
		[System.Runtime.CompilerServices.ClientName("parentLabel")]
		public string ParentLabel
		{
			get
			{
				return this._parentLabel;
			}
			set
			{
				this._parentLabel = value;
				this.MarkDirty("ParentLabel");
			}
		}
		
		private double _parentSum;
		[System.Runtime.CompilerServices.ClientName("parentSum")]
		public double ParentSum
		{
			get
			{
				return this._parentSum;
			}
			set
			{
				this._parentSum = value;
				this.MarkDirty("ParentSum");
			}
		}
		
	}
}
