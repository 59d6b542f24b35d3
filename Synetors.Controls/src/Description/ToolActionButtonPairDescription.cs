/*
 * Holds the client-visible state of a two-button tool action: one set of values for the left
 * button, a mirrored set for the right, and a shared display type and corner radius. Each property
 * keeps its value in a private field. On every assignment it calls the inherited MarkDirty with
 * its PascalCase property name, the same key ToolActionButtonPairDescriptionMetadata.FillMetadata
 * uses for that member, while the ClientName attribute carries the camelCase spelling. The Type
 * string is the name that the metadata class registers its constructor and member table under, so
 * all three must change together when a member is added or renamed.
 */
using System;
using System.Runtime.CompilerServices;




namespace Synetors.Controls.Description
{
		/// <summary>
		/// Describes a .NET object of type ToolActionButtonPair for serialization and communication with a client.
		/// </summary>
    /// <remarks>NOTE: This class is only used to describe objects so that client-side components can determine their exact type.</remarks>
        [DontObfuscate, DontHide]
	public class ToolActionButtonPairDescription : ToolActionDescription
	{
		// NOTE: we override Type so we can emit a strongly-typed value for derived types instead of the actual base class name.
		public override string Type
		{
			// Returns a constant rather than anything derived from the runtime class, so a
			// subclass that does not override Type also reports "ToolActionButtonPair".
			get
			{
				// This literal must equal the name passed to RegisterDescriptionConstructor and
				// context.Register in ToolActionButtonPairDescriptionMetadata.Register, or the
				// registered constructor and member table will not line up with what this
				// description reports.
				return "ToolActionButtonPair";
			}
		}
	
        #region Constructor

		/// <summary>
		/// Adds no state of its own; every field below starts at its default (false, null or 0)
		/// until its setter runs.
		/// </summary>
		public ToolActionButtonPairDescription() : base()
		{
		}

        #endregion Constructor

		
		/// <summary>
		/// Selection and disabled flags are kept separately for each side and nothing in this class
		/// links them, so LeftIsSelected and RightIsSelected can both be true at once.
		/// </summary>
		private bool _leftIsSelected;
		[ClientName("leftIsSelected")]
		public bool LeftIsSelected
		{
			get { return _leftIsSelected; }
			// The setter does not compare against the old value, so assigning the same value again
			// still calls MarkDirty with this name.
			set { _leftIsSelected = value; MarkDirty("LeftIsSelected"); }
		}
		
		private bool _rightIsSelected;
		[ClientName("rightIsSelected")]
		public bool RightIsSelected
		{
			get { return _rightIsSelected; }
			set { _rightIsSelected = value; MarkDirty("RightIsSelected"); }
		}
		
		private bool _leftIsDisabled;
		[ClientName("leftIsDisabled")]
		public bool LeftIsDisabled
		{
			get { return _leftIsDisabled; }
			set { _leftIsDisabled = value; MarkDirty("LeftIsDisabled"); }
		}
		
		private bool _rightIsDisabled;
		[ClientName("rightIsDisabled")]
		public bool RightIsDisabled
		{
			get { return _rightIsDisabled; }
			set { _rightIsDisabled = value; MarkDirty("RightIsDisabled"); }
		}
		
		/// <summary>
		/// The left button's appearance group: icon name, command argument, icon collection, view
		/// box, fill, stroke and title; the Right* properties further down mirror these one for
		/// one.
		/// </summary>
		private string _leftIconName;
		[ClientName("leftIconName")]
		public string LeftIconName
		{
			get { return _leftIconName; }
			set { _leftIconName = value; MarkDirty("LeftIconName"); }
		}
		
		private string _leftCommandArgument;
		[ClientName("leftCommandArgument")]
		public string LeftCommandArgument
		{
			get { return _leftCommandArgument; }
			set { _leftCommandArgument = value; MarkDirty("LeftCommandArgument"); }
		}
		
		/// <summary>
		/// Unlike the selected and disabled flags, IsToggleDisabled has no Left or Right variant,
		/// so one value covers the whole pair.
		/// </summary>
		private bool _isToggleDisabled;
		[ClientName("isToggleDisabled")]
		public bool IsToggleDisabled
		{
			get { return _isToggleDisabled; }
			set { _isToggleDisabled = value; MarkDirty("IsToggleDisabled"); }
		}
		
		private string _leftIconCollectionName;
		[ClientName("leftIconCollectionName")]
		public string LeftIconCollectionName
		{
			get { return _leftIconCollectionName; }
			set { _leftIconCollectionName = value; MarkDirty("LeftIconCollectionName"); }
		}
		
		/// <summary>
		/// The four view box values stay at 0 until set, so a description whose view box was never
		/// assigned carries a zero width and height to the client.
		/// </summary>
		private double _leftIconViewBoxLeft;
		[ClientName("leftIconViewBoxLeft")]
		public double LeftIconViewBoxLeft
		{
			get { return _leftIconViewBoxLeft; }
			set { _leftIconViewBoxLeft = value; MarkDirty("LeftIconViewBoxLeft"); }
		}
		
		private double _leftIconViewBoxTop;
		[ClientName("leftIconViewBoxTop")]
		public double LeftIconViewBoxTop
		{
			get { return _leftIconViewBoxTop; }
			set { _leftIconViewBoxTop = value; MarkDirty("LeftIconViewBoxTop"); }
		}
		
		private double _leftIconViewBoxWidth;
		[ClientName("leftIconViewBoxWidth")]
		public double LeftIconViewBoxWidth
		{
			get { return _leftIconViewBoxWidth; }
			set { _leftIconViewBoxWidth = value; MarkDirty("LeftIconViewBoxWidth"); }
		}
		
		private double _leftIconViewBoxHeight;
		[ClientName("leftIconViewBoxHeight")]
		public double LeftIconViewBoxHeight
		{
			get { return _leftIconViewBoxHeight; }
			set { _leftIconViewBoxHeight = value; MarkDirty("LeftIconViewBoxHeight"); }
		}
		
		/// <summary>
		/// LeftIconFill and ActualLeftIconFill are separate fields that this class never copies
		/// between, so each must be assigned on its own; the metadata types both as Brush.
		/// </summary>
		private string _leftIconFill;
		[ClientName("leftIconFill")]
		public string LeftIconFill
		{
			get { return _leftIconFill; }
			set { _leftIconFill = value; MarkDirty("LeftIconFill"); }
		}
		
		private string _actualLeftIconFill;
		[ClientName("actualLeftIconFill")]
		public string ActualLeftIconFill
		{
			get { return _actualLeftIconFill; }
			set { _actualLeftIconFill = value; MarkDirty("ActualLeftIconFill"); }
		}
		
		/// <summary>
		/// The array reference is stored as given, not copied, so changing its elements after
		/// assignment does not call MarkDirty; only assigning a new array does. The metadata types
		/// it as BrushCollection:string.
		/// </summary>
		private string[] _leftIconFillColors;
		[ClientName("leftIconFillColors")]
		public string[] LeftIconFillColors
		{
			get { return _leftIconFillColors; }
			set { _leftIconFillColors = value; MarkDirty("LeftIconFillColors"); }
		}
		
		private string _leftIconStroke;
		[ClientName("leftIconStroke")]
		public string LeftIconStroke
		{
			get { return _leftIconStroke; }
			set { _leftIconStroke = value; MarkDirty("LeftIconStroke"); }
		}
		
		private string _actualLeftIconStroke;
		[ClientName("actualLeftIconStroke")]
		public string ActualLeftIconStroke
		{
			get { return _actualLeftIconStroke; }
			set { _actualLeftIconStroke = value; MarkDirty("ActualLeftIconStroke"); }
		}
		
		/// <summary>
		/// Same reference semantics as LeftIconFillColors: element edits after assignment go
		/// unreported.
		/// </summary>
		private string[] _leftIconStrokeColors;
		[ClientName("leftIconStrokeColors")]
		public string[] LeftIconStrokeColors
		{
			get { return _leftIconStrokeColors; }
			set { _leftIconStrokeColors = value; MarkDirty("LeftIconStrokeColors"); }
		}
		
		/// <summary>
		/// Stroke width defaults to 0 until set.
		/// </summary>
		private double _leftIconStrokeWidth;
		[ClientName("leftIconStrokeWidth")]
		public double LeftIconStrokeWidth
		{
			get { return _leftIconStrokeWidth; }
			set { _leftIconStrokeWidth = value; MarkDirty("LeftIconStrokeWidth"); }
		}
		
		private string _leftTitle;
		[ClientName("leftTitle")]
		public string LeftTitle
		{
			get { return _leftTitle; }
			set { _leftTitle = value; MarkDirty("LeftTitle"); }
		}
		
		/// <summary>
		/// The right button's group mirrors the left one member for member, with the same defaults
		/// and the same array reference behaviour for its color arrays.
		/// </summary>
		private string _rightIconName;
		[ClientName("rightIconName")]
		public string RightIconName
		{
			get { return _rightIconName; }
			set { _rightIconName = value; MarkDirty("RightIconName"); }
		}
		
		private string _rightCommandArgument;
		[ClientName("rightCommandArgument")]
		public string RightCommandArgument
		{
			get { return _rightCommandArgument; }
			set { _rightCommandArgument = value; MarkDirty("RightCommandArgument"); }
		}
		
		private string _rightIconCollectionName;
		[ClientName("rightIconCollectionName")]
		public string RightIconCollectionName
		{
			get { return _rightIconCollectionName; }
			set { _rightIconCollectionName = value; MarkDirty("RightIconCollectionName"); }
		}
		
		private double _rightIconViewBoxLeft;
		[ClientName("rightIconViewBoxLeft")]
		public double RightIconViewBoxLeft
		{
			get { return _rightIconViewBoxLeft; }
			set { _rightIconViewBoxLeft = value; MarkDirty("RightIconViewBoxLeft"); }
		}
		
		private double _rightIconViewBoxTop;
		[ClientName("rightIconViewBoxTop")]
		public double RightIconViewBoxTop
		{
			get { return _rightIconViewBoxTop; }
			set { _rightIconViewBoxTop = value; MarkDirty("RightIconViewBoxTop"); }
		}
		
		private double _rightIconViewBoxWidth;
		[ClientName("rightIconViewBoxWidth")]
		public double RightIconViewBoxWidth
		{
			get { return _rightIconViewBoxWidth; }
			set { _rightIconViewBoxWidth = value; MarkDirty("RightIconViewBoxWidth"); }
		}
		
		private double _rightIconViewBoxHeight;
		[ClientName("rightIconViewBoxHeight")]
		public double RightIconViewBoxHeight
		{
			get { return _rightIconViewBoxHeight; }
			set { _rightIconViewBoxHeight = value; MarkDirty("RightIconViewBoxHeight"); }
		}
		
		private string _rightIconFill;
		[ClientName("rightIconFill")]
		public string RightIconFill
		{
			get { return _rightIconFill; }
			set { _rightIconFill = value; MarkDirty("RightIconFill"); }
		}
		
		private string _actualRightIconFill;
		[ClientName("actualRightIconFill")]
		public string ActualRightIconFill
		{
			get { return _actualRightIconFill; }
			set { _actualRightIconFill = value; MarkDirty("ActualRightIconFill"); }
		}
		
		/// <summary>
		/// Stored by reference like the left-side arrays; replace the array rather than editing it
		/// so MarkDirty is called.
		/// </summary>
		private string[] _rightIconFillColors;
		[ClientName("rightIconFillColors")]
		public string[] RightIconFillColors
		{
			get { return _rightIconFillColors; }
			set { _rightIconFillColors = value; MarkDirty("RightIconFillColors"); }
		}
		
		private string _rightIconStroke;
		[ClientName("rightIconStroke")]
		public string RightIconStroke
		{
			get { return _rightIconStroke; }
			set { _rightIconStroke = value; MarkDirty("RightIconStroke"); }
		}
		
		private string _actualRightIconStroke;
		[ClientName("actualRightIconStroke")]
		public string ActualRightIconStroke
		{
			get { return _actualRightIconStroke; }
			set { _actualRightIconStroke = value; MarkDirty("ActualRightIconStroke"); }
		}
		
		private string[] _rightIconStrokeColors;
		[ClientName("rightIconStrokeColors")]
		public string[] RightIconStrokeColors
		{
			get { return _rightIconStrokeColors; }
			set { _rightIconStrokeColors = value; MarkDirty("RightIconStrokeColors"); }
		}
		
		private double _rightIconStrokeWidth;
		[ClientName("rightIconStrokeWidth")]
		public double RightIconStrokeWidth
		{
			get { return _rightIconStrokeWidth; }
			set { _rightIconStrokeWidth = value; MarkDirty("RightIconStrokeWidth"); }
		}
		
		private string _rightTitle;
		[ClientName("rightTitle")]
		public string RightTitle
		{
			get { return _rightTitle; }
			set { _rightTitle = value; MarkDirty("RightTitle"); }
		}
		
		/// <summary>
		/// DisplayType is a plain string here; the metadata declares it as
		/// ToolActionButtonGroupDisplayType with the names Flat and Outlined, a different set from
		/// the one ToolActionButtonInfoDescriptionMetadata declares for its own DisplayType.
		/// </summary>
		private string _displayType;
		[ClientName("displayType")]
		public string DisplayType
		{
			get { return _displayType; }
			set { _displayType = value; MarkDirty("DisplayType"); }
		}
		
		/// <summary>
		/// CornerRadius has no per-side variant and is typed Number:double in the metadata.
		/// </summary>
		private double _cornerRadius;
		[ClientName("cornerRadius")]
		public double CornerRadius
		{
			get { return _cornerRadius; }
			set { _cornerRadius = value; MarkDirty("CornerRadius"); }
		}

        
	}
}
